/*
 * Checks what each rewarded-ad argument grants. Each test drives the game with Play scripts of
 * semicolon-separated commands, then reads coins, hero data, the bullet pool or the popup. The
 * tests expect these grants: argument 0 triples the offline coins, 1 and 2 pay the end-of-round
 * bonus at a multiple, 3 enlarges the bullet pool for one round, 4 clears the balls near the
 * player, and 5 upgrades the weapon. A reward only shows a frame or more after its tap, so each
 * script runs frames before asserting.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdTests
{
    /// <summary>
    /// Both accessors read their singletons afresh on every use, so an assertion sees the state
    /// left by the latest Run.
    /// </summary>
    static int Coins => SingletonOneScene<CoinManager>.Instance.CoinAmount;

    static HeroDataController.HeroData Hero => Singleton<HeroDataController>.PublicInstance.HeroDataCurrent;

    [Fact]
    public void OfflineRewardPaysThreeTimesTheOfflineCoins()
    {
        var play = new Play();
        PlayerPrefs.SetString("OfflineTime", DateTime.Now.AddMinutes(-10).ToBinary().ToString());
        play.Run("focus on; tap AddController.ShowRewardedAd 0");
        Assert.Equal(0, Coins);
        play.Run("frames 1");
        // Ten minutes away earns 500 coins, as the offline-earnings test shows, so tripling gives
        // 1500.
        Assert.Equal(1500, Coins);
        Assert.DoesNotContain("OfflineCoin", play.Run("show"));
    }

    [Theory]
    [InlineData(1, 6)]
    [InlineData(2, 2)]
    public void EndBonusRewardPaysItsMultipleOnce(int reward, int coins)
    {
        var play = new Play();
        play.Run("tap PopupManager.StartGame; frames 60; fire; frames 1; hit; fire; hit; tap PopupManager.SkipSecondChange; frames 1");
        play.Run("tap AddController.ShowRewardedAd " + reward + "; frames 1");
        Assert.Equal(coins, Coins);
        Assert.Contains("\nMoney: " + coins + "\n", play.Run("show"));
        // A second tap after the reward has been paid must not pay again.
        play.Run("tap AddController.ShowRewardedAd " + reward + "; frames 1");
        Assert.Equal(coins, Coins);
    }

    [Fact]
    public void GunSpeedRewardGivesABiggerPoolForOneRound()
    {
        var play = new Play();
        var pool = SingletonOneScene<ObjectPooledControls>.Instance;
        play.Run("tap AddController.ShowRewardedAd 3; frames 2");
        Assert.Equal(PopupManager.PopupType.Transfer, play.Popup);
        Assert.Equal(20, pool.pooledObjectList.Count);
        Assert.Equal(5, pool.pooledObjectList.Count(b => b.name == "Bullet2(Clone)"));
        play.Run("frames 20; tap PopupManager.StartGame; frames 1; tap PopupManager.ResetGame; frames 1");
        // The next round's pool is back to five, matching the default fire speed of 5.
        Assert.Equal(5, pool.pooledObjectList.Count);
    }

    [Fact]
    public void SecondChanceRewardDestroysTheBallsNearThePlayerAndResumes()
    {
        var play = new Play(2);
        play.Run("tap PopupManager.StartGame; frames 100");
        BallHealth far = play.Balls[1];
        // Putting ball 0 on the player makes it the near ball, while ball 1 stays away and must be
        // the only survivor.
        play.Balls[0].transform.localPosition = GameObject.FindWithTag("Player").transform.localPosition;
        play.Run("touch player; tap AddController.ShowRewardedAd 4; frames 1");
        Assert.Equal(PopupManager.PopupType.SecondGame, play.Popup);
        play.Run("frames 30");
        Assert.Equal(new[] { far }, play.Balls);
        play.Run("frames 35");
        Assert.Equal(PopupManager.PopupType.InGame, play.Popup);
    }

    [Fact]
    public void UpgradeRewardSavesAFasterStrongerWeapon()
    {
        var play = new Play();
        play.Run("tap AddController.ShowRewardedAd 5; frames 2");
        Assert.Equal(6, Hero.fireSpeed);
        Assert.Equal(110, Hero.firePowerPercent);
        Assert.Equal(6, SingletonOneScene<ObjectPooledControls>.Instance.pooledObjectList.Count);
    }

    [Fact]
    public void NoNetworkOrAnUnfinishedVideoGrantsNothing()
    {
        var play = new Play();
        play.Run("net off; tap AddController.ShowRewardedAd 5; frames 2");
        Assert.Contains("You need internet connection!", play.Log.ToString());
        play.Run("net on");
        foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed })
        {
            // Skipped and Failed results, like having no network, must leave the fire speed at its
            // default of 5.
            Advertisement.nextResult = result;
            play.Run("tap AddController.ShowRewardedAd 5; frames 2");
        }
        Assert.Equal(5, Hero.fireSpeed);
    }
}
