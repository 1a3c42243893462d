using System.IO;
using Market;
using UnityEngine;
using Xunit;

public class GuiRateTests
{
    private readonly GameObject prompt = Host.LoadScene();
    private readonly Game game = GameObject.Find("Game").GetComponent<Game>();
    private readonly BxAds ads = BxAds.GetInstance();

    private void Tap(int x, int y)
    {
        Host.Frame(prompt, $"Began {x} {y}");
        Host.Frame(prompt, $"Ended {x} {y}");
    }

    [Fact]
    public void YesPaysTheReviveAndClosesThePrompt()
    {
        File.Delete("coins.txt");
        Store.Instance.FindCoin().Stock = 250;
        Tap(100, 100);
        Assert.Equal(150, Store.Instance.FindCoin().Stock);
        Assert.Equal("150", File.ReadAllText("coins.txt"));
        Assert.True(game.Revived);
        Assert.Null(GameObject.Find("Prompt"));
        Assert.DoesNotContain(prompt.GetComponent<GuiRate>(), ads.Listeners);
    }

    [Fact]
    public void NoAsksForTheVideoAndKeepsThePromptOpen()
    {
        Tap(300, 100);
        Assert.True(game.VioVideo);
        Assert.Equal("revive", ads.Shown[^1]);
        Assert.Equal(666, ads.Reward);
        Assert.Contains(prompt.GetComponent<GuiRate>(), ads.Listeners);
        Assert.NotNull(GameObject.Find("Prompt"));
    }

    [Fact]
    public void ReleaseOffTheButtonsOrTheirLayerChangesNothing()
    {
        Store.Instance.FindCoin().Stock = 250;
        int shown = ads.Shown.Count;
        Tap(200, 300);
        GameObject.Find("Yes").layer = 0;
        Tap(100, 100);
        Assert.Equal(250, Store.Instance.FindCoin().Stock);
        Assert.False(game.Revived || game.VioVideo);
        Assert.Equal(shown, ads.Shown.Count);
        Assert.NotNull(GameObject.Find("Prompt"));
    }
}
