using UnityEngine;

public class CoinManager : SingletonOneScene<CoinManager>
{
    public int CoinAmount
    {
        get
        {
            return PlayerPrefs.GetInt("CoinAmount");
        }
    }

    /// <summary>
    /// Adds amount to the saved total.
    /// </summary>
    public void SetCoinAmount(int amount)
    {
        PlayerPrefs.SetInt("CoinAmount", CoinAmount + amount);
    }
}
