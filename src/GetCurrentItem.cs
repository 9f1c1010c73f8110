using UnityEngine;
using UnityEngine.UI;

public class GetCurrentItem : SingletonOneScene<GetCurrentItem>
{
    public Image backgroundImage;

    /// <summary>
    /// Shows the background of the highest unlocked index, 0 while none is unlocked.
    /// </summary>
    public void ChooseBG()
    {
        int index = Singleton<AppConfig>.PublicInstance.listBackGroundUnlocked.Count - 1;
        while (index > 0 && PlayerPrefs.GetInt("UnlockBG" + index) != 1)
        {
            index--;
        }
        backgroundImage.sprite = Singleton<AppConfig>.PublicInstance.listBackGroundUnlocked[index];
    }
}
