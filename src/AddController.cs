/*
 * Shows a Unity Ads rewarded video and, when the player watches it to the end, grants the reward
 * the caller picked. ShowRewardedAd stores the pending reward in handleTypeCurrent.
 * HandleShowResult runs as the ad's result callback, reads that field to choose what to grant, and
 * logs a statistic for each outcome. Start must have called Advertisement.Initialize before an ad
 * can report itself ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AddController : SingletonOneScene<AddController>
{
	public enum AddHandleType
	{
		Offline,
		CoinBonus,
		GiftBonus,
		GunSpeed,
		SecondChange,
		UpgradeWeapon
	}

	[HideInInspector]
	public bool isSuccess;

	public string gameId;

	protected AddHandleType handleTypeCurrent;

	private void Start()
	{
		isSuccess = false;
		// The second argument of Initialize is the test-mode flag, so real ads are requested.
		Advertisement.Initialize(gameId, false);
	}

	/// <summary>
	/// The int is cast to AddHandleType by declaration order, so 3 selects GunSpeed and 5 selects
	/// UpgradeWeapon. If there is internet but no ad is ready, nothing is shown and no message
	/// appears.
	/// </summary>
	public void ShowRewardedAd(int handleTypeInt)
	{
		if (Singleton<ApplicationManager>.PublicInstance.IsConnectInternet())
		{
			if (Advertisement.IsReady("rewardedVideo"))
			{
				ShowOptions showOptions = new ShowOptions();
				showOptions.resultCallback = HandleShowResult;
				Advertisement.Show("rewardedVideo", showOptions);
				handleTypeCurrent = (AddHandleType)handleTypeInt;
			}
		}
		else
		{
			MOStatistic.CustomEvent("Click Rewarded Ads but NO INTERNET");
			SSTools.ShowMessage("You need internet connection!", SSTools.Position.top, SSTools.Time.twoSecond);
		}
	}

	/// <summary>
	/// Only Finished grants a reward. Skipped and Failed just clear isSuccess and log the event.
	/// </summary>
	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			switch (handleTypeCurrent)
			{
			case AddHandleType.Offline:
				MOStatistic.CustomEvent("Claim rewarded coins Offline");
				SingletonOneScene<OfflineCoinManager>.Instance.AddCoinToTotal(3);
				break;
			case AddHandleType.CoinBonus:
				MOStatistic.CustomEvent("Claim rewarded coins Bonus");
				// CoinBonus passes 3 to GetCoin, while GiftBonus below passes 1.
				SingletonOneScene<EndGameManager>.Instance.GetCoin(3);
				SingletonOneScene<MOSoundManager>.Instance.PlaySoundUnlockItem();
				break;
			case AddHandleType.GiftBonus:
				MOStatistic.CustomEvent("Claim rewarded coins Gift");
				SingletonOneScene<EndGameManager>.Instance.GetCoin(1);
				SingletonOneScene<MOSoundManager>.Instance.PlaySoundUnlockItem();
				break;
			case AddHandleType.GunSpeed:
				MOStatistic.CustomEvent("Claim rewarded coins Gun Speed DPS");
				SingletonOneScene<ObjectPooledControls>.Instance.AddMoreSpeed();
				SingletonOneScene<MOSoundManager>.Instance.PlaySoundUnlockItem();
				break;
			case AddHandleType.SecondChange:
				MOStatistic.CustomEvent("Claim rewarded SECOND CHANGE");
				SingletonOneScene<PopupManager>.Instance.ReGameSecondChange();
				break;
			case AddHandleType.UpgradeWeapon:
				MOStatistic.CustomEvent("Upgrade weapon by Ads");
				SingletonOneScene<WeaponUpgradeController>.Instance.UpgradeWeaponByAds();
				SingletonOneScene<MOSoundManager>.Instance.PlaySoundUnlockItem();
				break;
			}
			break;
		case ShowResult.Skipped:
			isSuccess = false;
			MOStatistic.CustomEvent("Skipped load Unity Ads");
			break;
		case ShowResult.Failed:
			isSuccess = false;
			MOStatistic.CustomEvent("Failed load Unity Ads");
			break;
		}
	}
}
