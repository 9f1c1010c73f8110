/*
 * Sets the gun body and wheel sprites from AppConfig's lists, indexed by the saved CurrentGun
 * preference, which reads as 0 when missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetCurrentGun : SingletonOneScene<GetCurrentGun>
{
    public Image gunBody;
    public Image gunWheel;

    public void ChooseGun()
    {
        int index = PlayerPrefs.GetInt("CurrentGun");
        gunBody.sprite = Singleton<AppConfig>.PublicInstance.listGunBody[index];
        gunWheel.sprite = Singleton<AppConfig>.PublicInstance.listGunWheel[index];
    }
}
