/*
 * Plays the coins rewarded video through the ad manager. Only when the callback reports success
 * does it add rewardedHearts to the coin record through ReferenceBook.UpdateCoinRecord and then
 * raise CompleteRewardedAdToEarnCoins.
 */
using System;
using UnityEngine;

/// <summary>
/// Shows the rewarded video for coins; when it was watched, credits rewardedHearts coins and raises CompleteRewardedAdToEarnCoins.
/// </summary>
public class AdDisplayer : MonoBehaviour
{
    public static AdDisplayer Instance { get; private set; }

    public static event Action CompleteRewardedAdToEarnCoins;

    public int rewardedHearts = 1;

    void Awake()
    {
        // The first instance survives scene loads; any later copy, such as one built again when
        // its scene reloads, destroys its own object at once, so Instance keeps pointing at the
        // first.
        if (Instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    public void ShowRewardedAdToEarnCoins()
    {
        PriveLio.Context.AdManager.ShowVideo("EarnCoins", (success) =>
        {
            if (!success)
            {
                return;
            }
            ReferenceBook.UpdateCoinRecord(rewardedHearts);
            if (CompleteRewardedAdToEarnCoins != null)
            {
                CompleteRewardedAdToEarnCoins();
            }
        }, 0);
    }
}
