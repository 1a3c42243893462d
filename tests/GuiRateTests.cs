/*
 * Drives the prompt through Host with scripted touches and checks Game, the coin Store, the save
 * file and BxAds. xUnit builds a new instance for each test, and LoadScene clears the scene, but
 * Store and BxAds are static singletons whose state carries over, so tests set the coin stock
 * themselves.
 */
using System.IO;
using Market;
using UnityEngine;
using Xunit;

public class GuiRateTests
{
    private readonly GameObject prompt = Host.LoadScene();
    private readonly Game game = GameObject.Find("Game").GetComponent<Game>();
    private readonly BxAds ads = BxAds.GetInstance();

    private void Slide(int x, int toX)
    {
        // Press at x, then move and release at toX, all at height 100, inside both buttons' boxes.
        Host.Frame(prompt, $"Began {x} 100");
        Host.Frame(prompt, $"Moved {toX} 100");
        Host.Frame(prompt, $"Ended {toX} 100");
    }

    [Fact]
    public void YesPaysTheReviveAndClosesThePrompt()
    {
        File.Delete("coins.txt");
        Store.Instance.FindCoin().Stock = 250;
        Slide(100, 100);
        Assert.Equal(150, Store.Instance.FindCoin().Stock);
        Assert.Equal("150", File.ReadAllText("coins.txt"));
        Assert.True(game.Revived);
        Assert.Null(GameObject.Find("Prompt"));
        Assert.DoesNotContain(prompt.GetComponent<GuiRate>(), ads.Listeners);
    }

    [Fact]
    public void NoAsksForTheVideoAndKeepsThePromptOpen()
    {
        Slide(300, 300);
        Assert.True(game.VioVideo);
        Assert.Equal("revive", ads.Shown[^1]);
        Assert.Equal(666, ads.Reward);
        Assert.Contains(prompt.GetComponent<GuiRate>(), ads.Listeners);
        Assert.NotNull(GameObject.Find("Prompt"));
    }

    [Fact]
    public void OnlyAReleaseOverThePressedButtonOnItsLayerActs()
    {
        Store.Instance.FindCoin().Stock = 250;
        Slide(300, 300);
        int shown = ads.Shown.Count;
        // Pressing in the gap at 200 and releasing over No must not count as a press of No.
        Slide(200, 300);
        Slide(200, 100);
        // Layer 0 lies outside mask 32, so the raycast can no longer find Yes.
        GameObject.Find("Yes").layer = 0;
        Slide(100, 100);
        Assert.Equal(250, Store.Instance.FindCoin().Stock);
        Assert.False(game.Revived);
        Assert.Equal(shown, ads.Shown.Count);
    }
}
