// Stand-in for the game's ad service (rewarded videos): no video is ever ready, unless a test
// calls ADManager.SetVideoReady(true); then watching it, shown at once or after the player's
// confirm, rewards once. With no video ready nothing is shown and nothing is rewarded.
using System;

public class ADManager
{
    private static bool videoReady;

    public static ADManager Instance { get; private set; } = new ADManager();

    public int characterNo;
    public int ropeNo;

    public event Action<int> RewardedVideoRewardedEvent;

    /// <summary>For tests only: whether the ad network has a rewarded video ready.</summary>
    public static void SetVideoReady(bool ready)
    {
        videoReady = ready;
    }

    public void StartRewardedVideo()
    {
    }

    public bool IsReawardedVideoLoaded()
    {
        return videoReady;
    }

    public void ShowRewardedVideo()
    {
        Watch(() => RewardedVideoRewardedEvent?.Invoke(1));
    }

    public void ConfirmShowRewardedVideo(Action onConfirm)
    {
        Watch(onConfirm);
    }

    /// <summary>Plays the ready video, which is then used up, and hands out its reward.</summary>
    private static void Watch(Action reward)
    {
        if (!videoReady)
            return;
        videoReady = false;
        reward?.Invoke();
    }
}
