/*
 * Drives the single scene's screen flow as a state machine. Each public transition method sets
 * popupCurrentType and raises _isCheck. The next Update applies that state's panel layout and
 * one-time side effects, then lowers _isCheck. Transfer is also timed: after _timeToTransfer
 * seconds, Update switches to WaitingGame and, after a loss, resets the destroyed-ball score.
 * Other components poll PopupCurrentType each frame to run their own per-state work, so a state
 * change reaches them on their next Update.
 */
using UnityEngine;


public class PopupManager : SingletonOneScene<PopupManager> {
    public enum PopupType
    {
        WaitingGame,
        InGame,
        EndGame,
        SecondChange,
        SecondGame,
        WinGame,
        Transfer
    }

    [Header("Main Popup")]
    public Transform WaitingGamePanel;
    public Transform InGamePanel;
    public Transform SecondChangePanel;
    public Transform SecondGamePanel;
    public Transform EndGamePanel;
    public Transform WinGamePanel;
    public Transform TransferPanel;

    [Header("Terms conditions and Policy")]
    public Transform mainCanvas;
    public GameObject termsAndPolicy;


    /// <summary>
    /// Starts at the enum's first member, WaitingGame, which together with _isCheck starting true
    /// makes the first frame show the waiting screen.
    /// </summary>
    protected PopupType popupCurrentType;
    protected bool _winGame;
    protected bool _loseGame;
    /// <summary>
    /// Transfer lasts this many seconds; _timeCurrentToTransfer counts down and is restored to this
    /// value after each transfer.
    /// </summary>
    protected float _timeToTransfer = 0.25f;
    protected float _timeCurrentToTransfer = 0.25f;
    protected bool _isCheck = true;
    public bool IsCheck
    {
        get
        {
            return _isCheck;
        }
    }

    public PopupType PopupCurrentType
    {
        get
        {
            return popupCurrentType;
        }
    }

    // Use this for initialization
    void Start()
    { 
        // GetInt returns 0 for a missing key, so the terms panel appears on every start until
        // AgreePolicy holds a non-zero value.
        if( PlayerPrefs.GetInt("AgreePolicy").Equals(0))
        {
            Instantiate(termsAndPolicy,mainCanvas);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Gating on _isCheck makes the side effects below, such as the analytics events and the
        // _loseGame and _winGame flags, run once per transition rather than every frame.
        if(_isCheck)
        {
            switch (popupCurrentType)
            {
                case PopupType.WaitingGame:                    
                    SetActiveTransform(WaitingGamePanel, true);
                    SetActiveTransform(InGamePanel, false);
                    SetActiveTransform(SecondChangePanel, false);
                    SetActiveTransform(EndGamePanel, false);
                    SetActiveTransform(WinGamePanel, false);
                    SetActiveTransform(TransferPanel, false);
                    SetActiveTransform(SecondGamePanel, false);
                    
                    SingletonOneScene<UpgradeManager>.Instance.SetActiveUpgrade(true);
                    SingletonOneScene<SettingManager>.Instance.SetActiveSetting(true);
                    SingletonOneScene<ControlUI>.Instance.UpdateMoneyPack();
                    break;
                case PopupType.InGame:
                    SetActiveTransform(WaitingGamePanel, false);
                    SetActiveTransform(InGamePanel, true);
                    SetActiveTransform(SecondChangePanel, false);
                    SetActiveTransform(EndGamePanel, false);
                    SetActiveTransform(WinGamePanel, false);
                    SetActiveTransform(TransferPanel, false);
                    SetActiveTransform(SecondGamePanel, false);
                    
                    SingletonOneScene<UpgradeManager>.Instance.SetActiveUpgrade(false);
                    SingletonOneScene<SettingManager>.Instance.SetActiveSetting(false);
                    
                    // When OpenSetting is 1, the settings popup opens at the start of each game.
                    if (PlayerPrefs.GetInt("OpenSetting").Equals(1))
                    {
                        SingletonOneScene<SettingPopup>.Instance.OpenSetting();
                    }
                    break;
                case PopupType.EndGame:
                    SetActiveTransform(WaitingGamePanel, false);
                    // EndGame, SecondChange and SecondGame keep InGamePanel visible and show their
                    // own panel over it.
                    SetActiveTransform(InGamePanel, true);
                    SetActiveTransform(SecondChangePanel, false);
                    SetActiveTransform(EndGamePanel, true);
                    SetActiveTransform(WinGamePanel, false);
                    SetActiveTransform(TransferPanel, false);
                    SetActiveTransform(SecondGamePanel, false);
                    
                    SingletonOneScene<UpgradeManager>.Instance.SetActiveUpgrade(false);
                    SingletonOneScene<SettingManager>.Instance.SetActiveSetting(false);
                    // The loss is remembered so that the score reset below happens when the
                    // following Transfer ends.
                    SingletonOneScene<EndGameManager>.Instance._checkBonus = true;
                    _loseGame = true;
                    // The event name carries the level number, for example Lose level 7.
                    MOStatistic.CustomEvent("Lose level "+Singleton<LevelIndex>.PublicInstance.currentLevel);
                    break;

                case PopupType.SecondChange:                    
                    SetActiveTransform(WaitingGamePanel, false);
                    SetActiveTransform(InGamePanel, true);
                    SetActiveTransform(SecondChangePanel, true);
                    SetActiveTransform(EndGamePanel, false);
                    SetActiveTransform(WinGamePanel, false);
                    SetActiveTransform(TransferPanel, false);
                    SetActiveTransform(SecondGamePanel, false);

                    SingletonOneScene<UpgradeManager>.Instance.SetActiveUpgrade(false);
                    SingletonOneScene<SettingManager>.Instance.SetActiveSetting(false);
                    break;

                case PopupType.SecondGame:
                    SetActiveTransform(WaitingGamePanel, false);
                    SetActiveTransform(InGamePanel, true);
                    SetActiveTransform(SecondChangePanel, false);
                    SetActiveTransform(EndGamePanel, false);
                    SetActiveTransform(WinGamePanel, false);
                    SetActiveTransform(TransferPanel, false);
                    SetActiveTransform(SecondGamePanel, true);

                    SingletonOneScene<UpgradeManager>.Instance.SetActiveUpgrade(false);
                    SingletonOneScene<SettingManager>.Instance.SetActiveSetting(false);
                    break;

                case PopupType.WinGame:
                    SetActiveTransform(WaitingGamePanel, false);
                    SetActiveTransform(InGamePanel, false);
                    SetActiveTransform(SecondChangePanel, false);
                    SetActiveTransform(EndGamePanel, false);
                    SetActiveTransform(WinGamePanel, true);
                    SetActiveTransform(TransferPanel, false);
                    SetActiveTransform(SecondGamePanel, false);

                    SingletonOneScene<UpgradeManager>.Instance.SetActiveUpgrade(false);
                    SingletonOneScene<SettingManager>.Instance.SetActiveSetting(false);
                    _winGame = true;
                    MOStatistic.CustomEvent("Win level " + Singleton<LevelIndex>.PublicInstance.currentLevel);
                    break;
                case PopupType.Transfer:
                    // Transfer leaves the other panels as they are and only adds TransferPanel; it
                    // picks the background and gun and loads spawn data for the current level
                    // before the timed switch.
                    SingletonOneScene<GetCurrentItem>.Instance.ChooseBG();
                    SingletonOneScene<GetCurrentGun>.Instance.ChooseGun();
                    SetActiveTransform(TransferPanel, true);
                    SingletonOneScene<SpawnBallControls>.Instance.SetLevelSpawn(Singleton<LevelIndex>.PublicInstance.currentLevel);
                    break;
                default:
                    break;
            }
            _isCheck = false;
        }

        // This countdown runs on every frame of Transfer, outside the _isCheck gate.
        if(popupCurrentType == PopupType.Transfer)
        {
            _timeCurrentToTransfer -= Time.deltaTime;
            if (_timeCurrentToTransfer < 0)
            {
                // WaitingGame raises _isCheck, so the next frame's layout hides TransferPanel
                // along with the game panels.
                WaitingGame();
                _timeCurrentToTransfer = _timeToTransfer;
                if(_winGame)
                {
                    _winGame = false;
                }
                if(_loseGame)
                {
                    //since this is one scene only, need to reset destroy high score
                    BallDestroy.highScore = 0;

                    // AddScore makes ProcessManager redraw the score labels, which now show 0.
                    SingletonOneScene<ProcessManager>.Instance.AddScore();
                    _loseGame = false;
                    
                }
            }
        }
    }

    void SetActiveTransform(Transform transformX, bool isActive)
    {
        // Every panel field must be assigned, since the layouts above reach all seven.
        transformX.gameObject.SetActive(isActive);
    }

    /// <summary>
    /// Every transition except SecondChange calls DeactiveSecondChange, which stops the
    /// second-chance countdown and restores its timers.
    /// </summary>
    public void StartGame()
    {
        // SpawnBallControls spawns only while the state is InGame.
        popupCurrentType = PopupType.InGame;
        SingletonOneScene<SecondChangeManager>.Instance.DeactiveSecondChange();
        _isCheck = true;
    }

    public void SkipSecondChange()
    {
        // The level result is recorded with the current level, the destroyed-ball count and
        // BallDestroy.highScore before EndGame shows; ActiveCheckScore then has ProcessManager
        // refresh the level and best-score labels.
        Singleton<LevelIndex>.PublicInstance.UpdateLevelData(Singleton<LevelIndex>.PublicInstance.currentLevel, Singleton<LevelIndex>.PublicInstance.totalDestroyedBall, BallDestroy.highScore);

        SingletonOneScene<ProcessManager>.Instance.ActiveCheckScore();
        popupCurrentType = PopupType.EndGame;
        SingletonOneScene<SecondChangeManager>.Instance.DeactiveSecondChange();
        _isCheck = true;
    }

    public void SecondChange()
    {
        popupCurrentType = PopupType.SecondChange;
        // This starts the countdown whose timeout calls SkipSecondChange.
        SingletonOneScene<SecondChangeManager>.Instance.ActiveSecondChange(true);
        _isCheck = true;
    }

    public void ResetGame()
    {
        popupCurrentType = PopupType.Transfer;
        // ObjectPooledControls rebuilds its pool on its next Update when this flag is set.
        SingletonOneScene<ObjectPooledControls >.Instance._isUpdate = true;
        SingletonOneScene<SecondChangeManager>.Instance.DeactiveSecondChange();
        _isCheck = true;
    }

    /// <summary>
    /// Called by the Transfer countdown as well as from outside; the next frame turns the upgrade
    /// and settings controls back on and refreshes the money display.
    /// </summary>
    public void WaitingGame()
    {
        popupCurrentType = PopupType.WaitingGame;
        SingletonOneScene<SecondChangeManager>.Instance.DeactiveSecondChange();
        _isCheck = true;
    }

    public void WinGame()
    {
        popupCurrentType = PopupType.WinGame;
        SingletonOneScene<SecondChangeManager>.Instance.DeactiveSecondChange();
        _isCheck = true;
    }

    public void ReGameSecondChange()
    {
        // SecondGame shows SecondGamePanel over InGamePanel, after ActiveDestroyBall has been
        // called on SecondGameManager.
        popupCurrentType = PopupType.SecondGame;
        SingletonOneScene<SecondGameManager>.Instance.ActiveDestroyBall();
        SingletonOneScene<SecondChangeManager>.Instance.DeactiveSecondChange();
        _isCheck = true;
    }
}
