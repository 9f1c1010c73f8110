/*
 * Shows the coin amount, formatted by ComonOperator, in the money label, and records a background
 * unlock as a PlayerPrefs flag set to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlUI : SingletonOneScene<ControlUI>
{
    public Text moneyText;

    public void UpdateMoneyPack()
    {
        moneyText.text = SingletonOneScene<ComonOperator>.Instance.FormatNumber(SingletonOneScene<CoinManager>.Instance.CoinAmount);
    }

    public void UnlockBG(int index)
    {
        PlayerPrefs.SetInt("UnlockBG" + index, 1);
    }
}
