using System.IO;

namespace Market
{
    /// <summary>
    /// The in-game store: the player's coins, kept in a plain file that is read back on the next run.
    /// </summary>
    public class Store
    {
        public class Item { public int Stock; }

        private const string SavePath = "coins.txt";
        public static readonly Store Instance = new Store();
        private readonly Item _coin = new Item { Stock = File.Exists(SavePath) ? int.Parse(File.ReadAllText(SavePath)) : 0 };

        public Item FindCoin() => _coin;
        public void Save() => File.WriteAllText(SavePath, _coin.Stock.ToString());
    }
}
