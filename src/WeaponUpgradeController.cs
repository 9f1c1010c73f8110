using UnityEngine;

public class WeaponUpgradeController : SingletonOneScene<WeaponUpgradeController>
{
    /// <summary>
    /// Saves a faster, stronger weapon and has the bullet pool rebuilt with it.
    /// </summary>
    public void UpgradeWeaponByAds()
    {
        HeroDataController.HeroData heroData = Singleton<HeroDataController>.PublicInstance.HeroDataCurrent;
        heroData.fireSpeed += 1;
        heroData.firePowerPercent += 10;
        Singleton<HeroDataController>.PublicInstance.SaveHeroData(heroData);
        SingletonOneScene<ObjectPooledControls>.Instance._isUpdate = true;
    }
}
