// Stand-in for the ad service, which can't be had here: it keeps what it is asked, and a rewarded
// ad closes as soon as it is shown.
using System.Collections.Generic;

public interface IBXListener
{
    void onAdLoadClosed();
    void onAdWinClosed();
    void onAdLoseClosed();
    void onAdExitClosed();
    void onAdRewardedClosed();
}

public class BxAds
{
    private static readonly BxAds instance = new BxAds();
    public readonly List<IBXListener> Listeners = new List<IBXListener>();
    public readonly List<string> Shown = new List<string>();
    public int Reward { get; private set; }

    public static BxAds GetInstance() => instance;
    public void AddListener(IBXListener listener) => Listeners.Add(listener);
    public void RemoveListener(IBXListener listener) => Listeners.Remove(listener);
    public void SetAdReward(int reward) => Reward = reward;

    public void ShowRewardedAd(string placement)
    {
        Shown.Add(placement);
        foreach (IBXListener listener in Listeners.ToArray())
            listener.onAdRewardedClosed();
    }
}
