using UnityEngine;

/// <summary>
/// The game's script on the scene object named "Game": the revive price and what the player chose.
/// </summary>
public class Game : MonoBehaviour
{
    [SerializeField]
    private int _coinsToRevive;
    public bool Revived { get; private set; }
    public bool VioVideo { get; private set; }

    public int getCoinsToRevive() => _coinsToRevive;
    public void setRevive() => Revived = true;
    public void setVioVideo(bool vio) => VioVideo = vio;
}
