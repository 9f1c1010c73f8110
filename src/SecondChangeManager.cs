/*
 * Runs the second-chance countdown. After ActiveSecondChange(true), Update shows the skip button
 * once timeToShowSkip seconds pass and calls SkipSecondChange once timeToActiveSecondChange
 * seconds pass. DeactiveSecondChange stops the countdown and restores both timers.
 */
using UnityEngine;
using UnityEngine.UI;

public class SecondChangeManager : SingletonOneScene<SecondChangeManager>
{
    public Image imageTimeRun;
    public Button buttonSkip;
    public float timeToActiveSecondChange = 5;
    public float timeToShowSkip = 2;
    protected float _cTimeActive;
    protected float _cTimeSkip;
    protected bool _activeCheckTime;


    // Use this for initialization
    void Start()
    {
        _cTimeSkip = timeToShowSkip;
        _cTimeActive = timeToActiveSecondChange;
        buttonSkip.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (_activeCheckTime)
        {
            _cTimeActive -= Time.deltaTime;
            if (_cTimeActive < 0)
            {
                SingletonOneScene<PopupManager>.Instance.SkipSecondChange();
                // Cleared so that SkipSecondChange is called only once per countdown.
                _activeCheckTime = false;
            }

            _cTimeSkip -= Time.deltaTime;
            if (_cTimeSkip < 0)
            {
                buttonSkip.gameObject.SetActive(true);
            }

            // Remaining fraction for the dial: 3.5 of 5 seconds left gives 0.7.
            imageTimeRun.fillAmount = _cTimeActive / timeToActiveSecondChange;
        }

    }

    /// <summary>
    /// Only starts counting; the timers keep whatever values Start or DeactiveSecondChange last
    /// set.
    /// </summary>
    public void ActiveSecondChange(bool _isActive)
    {
        _activeCheckTime = _isActive;
    }

    public void DeactiveSecondChange()
    {
        _activeCheckTime = false;
        buttonSkip.gameObject.SetActive(false);
        _cTimeActive = timeToActiveSecondChange;
        _cTimeSkip = timeToShowSkip;
    }
}
