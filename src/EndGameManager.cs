using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Works out the round's bonus when the end panel opens and pays it once when claimed.
/// </summary>
public class EndGameManager : SingletonOneScene<EndGameManager>
{
    public Text bonusText;
    public bool _checkBonus;
    protected int bonus;

    void Update()
    {
        if (_checkBonus)
        {
            bonus = BallDestroy.highScore * Singleton<HeroDataController>.PublicInstance.HeroDataCurrent.coinPercent / 100;
            bonusText.text = SingletonOneScene<ComonOperator>.Instance.FormatNumber(bonus);
            _checkBonus = false;
        }
    }

    public void GetCoin(int multiple)
    {
        SingletonOneScene<CoinManager>.Instance.SetCoinAmount(bonus * multiple);
        SingletonOneScene<ControlUI>.Instance.UpdateMoneyPack();
        bonus = 0;
    }
}
