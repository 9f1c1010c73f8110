/*
 * Pays coins for time spent away from the app. Losing focus or quitting saves DateTime.Now as
 * ToBinary text under the PlayerPrefs key OfflineTime. Start and regaining focus run
 * GetCurrentTime, which reads and clears that key, turns the gap into coins scaled by
 * coinEaningOfflinePercent and shows the claim panel. AddCoinToTotal pays the accumulated amount
 * to CoinManager and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class OfflineCoinManager : SingletonOneScene<OfflineCoinManager>
{
    protected DateTime offTime, onlTime;
    public GameObject GetCoinOfflinePanel;
    public Text CoinText;
    protected int coinTotalAdd;
    public int numberCoinInMinute = 50;

    // Use this for initialization
    void Start()
    {
        GetCurrentTime();

        if (PlayerPrefs.GetString("OfflineTime") != string.Empty)
        {
            Debug.Log(Convert.ToInt64(PlayerPrefs.GetString("OfflineTime")));
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnApplicationQuit()
    {
        SaveTimeWhenOffline();
    }

    // Receiving Focus Change Messages
    void OnApplicationFocus(bool focus)
    {
        // Going to the background is treated like quitting, so a later return is paid for the gap.
        if (focus.Equals(false))
        {
            SaveTimeWhenOffline();
        }
        else
        {
            GetCurrentTime();
        }
    }

    private void GetCurrentTime()
    {
        if (PlayerPrefs.GetString("OfflineTime") != string.Empty)
        {
            onlTime = DateTime.Now;

            System.Int64 _offTimeBinary = Convert.ToInt64(PlayerPrefs.GetString("OfflineTime"));
            // The key is cleared at once, so a repeated focus event does not pay for the same
            // absence twice.
            PlayerPrefs.SetString("OfflineTime", string.Empty);
            DateTime _dateTimeOffTime = DateTime.FromBinary(_offTimeBinary);

            TimeSpan _timeSpan = onlTime.Subtract(_dateTimeOffTime);

            int coinPerc = Singleton<HeroDataController>.PublicInstance.HeroDataCurrent.coinEaningOfflinePercent;

            // Absences of 5 minutes or less pay nothing and leave an unclaimed payout as it is. Longer
            // ones add to it, and from 24 hours on an absence is capped at 1440 minutes.
            if (_timeSpan.TotalMinutes > 5)
            {
                if (_timeSpan.TotalHours >= 24)
                {
                    coinTotalAdd += (int) (1440 * numberCoinInMinute * coinPerc / 100f);
                }
                else
                {
                    // Only the Minutes and Hours parts count and seconds are dropped; for example,
                    // 2 h 30 m at 50 coins and 100 percent gives 1500 + 6000 = 7500.
                    int _minuteCoins = (int)(_timeSpan.Minutes * numberCoinInMinute * coinPerc / 100f);
                    int _hourCoins = (int)(_timeSpan.Hours * 60 * numberCoinInMinute * coinPerc / 100f);
                    coinTotalAdd += _minuteCoins + _hourCoins;
                }
                GetCoinOfflinePanel.SetActive(true);
                SetTextCoin();
            }
            else
            {
                GetCoinOfflinePanel.SetActive(coinTotalAdd > 0);
            }
        }
    }

    private void SaveTimeWhenOffline()
    {
        PlayerPrefs.SetString("OfflineTime", DateTime.Now.ToBinary().ToString());
    }


    /// <summary>
    /// multiple scales the payout, so 2 credits twice the shown amount; the pending total then
    /// returns to 0.
    /// </summary>
    public void AddCoinToTotal(int multiple = 1)
    {
        SingletonOneScene<CoinManager>.Instance.SetCoinAmount(coinTotalAdd * multiple);
        coinTotalAdd = 0;
        SingletonOneScene<ControlUI>.Instance.UpdateMoneyPack();
        GetCoinOfflinePanel.SetActive(false);
        SingletonOneScene<MOSoundManager>.Instance.PlaySoundUnlockItem();
    }

    public void SetTextCoin()
    {
        CoinText.text = SingletonOneScene<ComonOperator>.Instance.FormatNumber(coinTotalAdd);
    }
}
