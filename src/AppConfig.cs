/*
 * Holds project-wide settings edited in the Inspector: ad, leaderboard and purchase identifiers,
 * scene names, and the sprites and thresholds used for unlockable backgrounds and guns.
 */
using System.Collections.Generic;
using UnityEngine;

public class AppConfig : Singleton<AppConfig>
{
	[Header("Google Game services")]
	public string packageName;

	public List<string> leaderboardID;

	[Header("Google Admob")]
	public string adsAppID;

	public string bannerID;

	public string interstitialID;

	[Header("In App Purchase")]
	public List<ItemShopHolder> listIAPShopItems;

	[Header("Privacy Policy")]
	public string policyLink;

	[Header("All scenes")]
	public string mainMenu;

	public List<string> listScenes;

	[Header("All backgrounds")]
	public List<Sprite> listBackGroundUnlocked;

	public List<string> listrequirementBG;

	/// <summary>
	/// BallDestroy reads this list by index. Entries 1 to 3 are level thresholds and entries 4 and
	/// 5 are high-score thresholds, so the list needs at least six entries.
	/// </summary>
	public List<int> listRequirementNum;

	[Header("All guns")]
	public List<Sprite> listGunsUnlocked;

	public List<Sprite> listGunsLocked;

	public List<int> listCoinUnlock;

	public List<Sprite> listGunBody;

	public List<Sprite> listGunWheel;

	[Header("bullet img")]
	public List<Sprite> listBulletSprite;
}
