/*
 * Sets up a revive prompt with a Game object, a camera and two buttons, then plays it from touch
 * lines read on standard input. LoadScene fills the prompt's private fields by reflection and
 * sends it Start. Main turns each line into one touch and sends Update while the prompt is still
 * in the scene. At the end it prints the coins, the Game flags, the ad state and whether the
 * prompt is open.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>Plays the engine: lays out the scene, starts the prompt, updates it once a touch.</summary>
public static class Host
{
    public static GameObject LoadScene()
    {
        GameObject.scene.Clear();
        Serialize(new GameObject("Game").AddComponent<Game>(), "_coinsToRevive", 100);
        new GameObject("GUI Camera").AddComponent<Camera>();
        GameObject prompt = new GameObject("Prompt");
        GuiRate rate = prompt.AddComponent<GuiRate>();
        Serialize(rate, "_btn_Yes", Button("Yes", 100));
        Serialize(rate, "_btn_No", Button("No", 300));
        // 1 << 5 is 32, which selects only layer 5, the layer that Button puts both buttons on.
        Serialize(rate, "Layer", (LayerMask)(1 << 5));
        prompt.SendMessage("Start");
        return prompt;
    }

    private static GameObject Button(string name, float x)
    {
        // Each box spans x ± 80 and 100 ± 40. A touch at (100,100) hits Yes, but (200,100) falls
        // in the gap, since Yes ends at 180 and No starts at 220.
        GameObject button = new GameObject(name) { layer = 5 };
        button.AddComponent<BoxCollider>();
        button.transform.position = new Vector3(x, 100, 5);
        button.transform.localScale = new Vector3(160, 80, 1);
        return button;
    }

    /// <summary>
    /// A misspelled field name makes GetField return null, and SetValue then throws.
    /// </summary>
    private static void Serialize(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);

    public static void Frame(GameObject prompt, string line)
    {
        string[] part = line.Split(' ');
        // A line is a phase name and two coordinates split by single spaces, such as "Ended 300
        // 100". An unknown phase makes Enum.Parse throw.
        Input.touches = new[] { new Touch { phase = Enum.Parse<TouchPhase>(part[0]), position = new Vector2(float.Parse(part[1]), float.Parse(part[2])) } };
        // After the prompt is destroyed, later lines still replace the touch but reach no script.
        if (GameObject.scene.Contains(prompt))
            prompt.SendMessage("Update");
    }

    public static void Main()
    {
        GameObject prompt = LoadScene();
        for (string line; (line = Console.ReadLine()) != null;)
            Frame(prompt, line);
        Game game = GameObject.Find("Game").GetComponent<Game>();
        BxAds ads = BxAds.GetInstance();
        Console.WriteLine($"coins={Market.Store.Instance.FindCoin().Stock} revived={game.Revived} video={game.VioVideo} ad=[{string.Join(",", ads.Shown)}]"
            + $" reward={ads.Reward} listeners={ads.Listeners.Count} prompt={(GameObject.scene.Contains(prompt) ? "open" : "closed")}");
    }
}
