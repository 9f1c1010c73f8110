/*
 * Builds the whole game scene in code on each call, after Host.ClearScene. Everything playable
 * goes under a Scene root that stays inactive until the last line, and is then activated, so every
 * Awake and OnEnable runs only once all references are in place. Templates live under a separate
 * Prefabs root that is never activated, so they stay dormant for the spawner, pool and popup code
 * to copy. The small helpers create named children, attach components and make sprites and clips
 * that carry nothing but a name, which is what Commands.Show prints.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene in code, wired as the inspector would. The art is blank sprites with names.
/// </summary>
public static class ExampleScene
{
    public static void Build()
    {
        Host.ClearScene();
        // Every field is set before any Awake runs, as when a scene loads.
        var scene = new GameObject("Scene");
        // AddComponent on an inactive object runs neither Awake nor OnEnable, so every component
        // added below stays dormant until the scene is activated at the end.
        scene.SetActive(false);
        Transform root = scene.transform;
        Transform prefabs = new GameObject("Prefabs").transform;
        // Because this root stays inactive, FindObjectsOfType and FindWithTag never see the
        // templates, and their Awake never runs. Each template keeps its own active flag true, so
        // a copy placed under an active parent wakes up.
        prefabs.gameObject.SetActive(false);
        Transform managers = Make("Managers", root).transform;

        // Prefabs
        GameObject hitEffect = Effect("HitEffect", prefabs);
        var ball = Make("Ball", prefabs);
        ball.AddComponent<Image>();
        var ballHealth = ball.AddComponent<BallHealth>();
        // The Health label is a child of the ball, so Instantiate points each copy's ballHeathText
        // at that copy's own label rather than at the template's.
        ballHealth.ballHeathText = Label("Health", ball.transform);
        ball.AddComponent<BallSize>();
        ball.AddComponent<BallJumpScript>();
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<Collider2D>();
        ball.AddComponent<Animator>();
        var bullets = new List<GameObject>();
        // Makes Bullet1 with damage 1 and Bullet2 with damage 2. Each bullet's collider is a
        // trigger, so a contact arrives as OnTriggerEnter2D, which is the message Commands sends
        // for hit.
        for (int tier = 1; tier <= 2; tier++)
        {
            var bullet = Make("Bullet" + tier, prefabs);
            bullet.AddComponent<BulletControls>().damage = tier;
            bullet.AddComponent<BulletDestroyControls>().DamageEff = hitEffect;
            bullet.AddComponent<Collider2D>().isTrigger = true;
            bullets.Add(bullet);
        }
        // The terms template sits under Prefabs and is handed to PopupManager, so it is shown only
        // through whatever that manager does with it.
        var terms = Make("TermsAndPolicy", prefabs);
        terms.AddComponent<TermsAndPolicy>();
        Label("TermsText", terms.transform).text = "Please agree to the terms and privacy policy";

        // Panels
        Transform canvas = Make("Canvas", root).transform;
        // The background starts on background0, the first of the six backgrounds listed in
        // AppConfig below, and GetCurrentItem receives this same Image.
        Image background = Art(Add<Image>("Background", canvas), "background0");
        Transform waiting = Make("WaitingGamePanel", canvas).transform;
        Transform inGame = Make("InGamePanel", canvas).transform;
        Transform secondChange = Make("SecondChangePanel", canvas).transform;
        Transform secondGame = Make("SecondGamePanel", canvas).transform;
        Transform endGame = Make("EndGamePanel", canvas).transform;
        Transform winGame = Make("WinGamePanel", canvas).transform;
        Transform transfer = Make("TransferPanel", canvas).transform;
        var popup = Add<PopupManager>("PopupManager", managers);
        popup.WaitingGamePanel = waiting;
        popup.InGamePanel = inGame;
        popup.SecondChangePanel = secondChange;
        popup.SecondGamePanel = secondGame;
        popup.EndGamePanel = endGame;
        popup.WinGamePanel = winGame;
        popup.TransferPanel = transfer;
        popup.mainCanvas = canvas;
        popup.termsAndPolicy = terms;

        var process = Add<ProcessManager>("ProcessManager", managers);
        // Each of these arrays holds one label per panel that shows the value, for example the
        // current level both on the waiting panel and in game.
        process.currentLvTexts = new[] { Label("CurrentLevel", waiting), Label("InGameCurrentLevel", inGame) };
        process.nextLvTexts = new[] { Label("NextLevel", waiting), Label("InGameNextLevel", inGame) };
        process.processSliders = new[] { Add<Slider>("ProgressSlider", inGame) };
        process.ScoreTexts = new[] { Label("Score", inGame), Label("EndScore", endGame) };
        process.completePercentTexts = new[] { Label("Complete", inGame), Label("WinComplete", winGame) };
        process.hightScoreText = Label("BestScore", waiting);

        var secondChangeManager = Add<SecondChangeManager>("SecondChangeManager", managers);
        secondChangeManager.imageTimeRun = Art(Add<Image>("TimeRun", secondChange), "timer");
        // The Button is added to the same object as the SkipButton image, because Art returns the
        // Image it was given.
        secondChangeManager.buttonSkip = Art(Add<Image>("SkipButton", secondChange), "skip").gameObject.AddComponent<Button>();

        var offline = Add<OfflineCoinManager>("OfflineCoinManager", managers);
        offline.GetCoinOfflinePanel = Make("OfflineCoinPanel", canvas);
        // The panel's own active flag is false, so it and its OfflineCoin label stay hidden, and
        // out of Show, even after the scene is activated.
        offline.GetCoinOfflinePanel.SetActive(false);
        offline.CoinText = Label("OfflineCoin", offline.GetCoinOfflinePanel.transform);
        Add<EndGameManager>("EndGameManager", managers).bonusText = Label("Bonus", endGame);
        Add<ControlUI>("ControlUI", managers).moneyText = Label("Money", canvas);
        Add<GetCurrentItem>("GetCurrentItem", managers).backgroundImage = background;
        // AddAnimated puts an Animator on the same object as the manager.
        AddAnimated<SettingManager>("SettingManager", canvas);
        AddAnimated<UpgradeManager>("UpgradeManager", canvas);

        var setting = Add<SettingPopup>("SettingPopup", managers);
        setting.settingPopup = Make("SettingPanel", canvas);
        setting.settingPopup.transform.localPosition = new Vector3(65, 200, 0);
        setting.soundBtn = Add<Image>("SoundButton", setting.settingPopup.transform).gameObject;
        setting.vibrationBtn = Add<Image>("VibrationButton", setting.settingPopup.transform).gameObject;
        setting.soundOn = Sprite("sound-on");
        setting.soundOff = Sprite("sound-off");
        setting.vibrationOn = Sprite("vibration-on");
        setting.vibrationOff = Sprite("vibration-off");

        // Play field
        var spawn = Add<SpawnBallControls>("SpawnBallControls", managers);
        // The Scene root sits at the origin, so these local spawn positions, (-3, 4) and (3, 4),
        // are also world positions.
        spawn.LPoints = new[] { Make("LeftSpawn", root, new Vector3(-3, 4, 0)).transform };
        spawn.RPoints = new[] { Make("RightSpawn", root, new Vector3(3, 4, 0)).transform };
        // The same ball template goes to the spawner here and to BallDestroy below.
        spawn.ballPrefabs = ball;
        spawn.maxSize = 3;
        var balls = Add<BallDestroy>("Balls", root);
        spawn.ballParent = balls.transform;
        balls.BallPrefabs = ball;
        balls.CoinContain = Make("Coins", root).transform;
        // Creates four death effects and five coin templates, all under the inactive Prefabs root.
        balls.DeathEffs = Enumerable.Range(1, 4).Select(i => Effect("DeathEffect" + i, prefabs)).ToArray();
        balls.CoinBounes = Enumerable.Range(1, 5).Select(i => Make("Coin" + i, prefabs)).ToArray();
        // The pool receives both bullet templates in tier order, Bullet1 first.
        Add<ObjectPooledControls>("BulletPool", root).pooledObjects = bullets.ToArray();

        var gun = Make("Gun", root, new Vector3(0, -4, 0));
        var fire = gun.AddComponent<BulletFireControls>();
        // The attachment sits half a unit above the gun, at world (0, -3.5, 0).
        fire.gunAttachment = Make("GunAttachment", gun.transform, new Vector3(0, 0.5f, 0)).transform;
        fire.color = Sprite("bullet");
        gun.AddComponent<Animator>();
        var currentGun = gun.AddComponent<GetCurrentGun>();
        // The gun starts on the index 0 sprites. These are the entries GetCurrentGun.ChooseGun
        // picks when the CurrentGun preference is 0 or missing.
        currentGun.gunBody = Art(Add<Image>("GunBody", gun.transform), "gun-body0");
        currentGun.gunWheel = Art(Add<Image>("GunWheel", gun.transform), "gun-wheel0");

        var borders = Add<BorderControls>("Borders", root);
        // Commands.Touch picks these four colliders by field for left, right, bottom and dead.
        borders.L_Border = Add<Collider2D>("LeftBorder", borders.transform);
        borders.R_Border = Add<Collider2D>("RightBorder", borders.transform);
        borders.B_Border = Add<Collider2D>("BottomBorder", borders.transform);
        borders.Dead_Border = Add<Collider2D>("DeadBorder", borders.transform);
        var player = Make("Player", root, new Vector3(0, -4, 0));
        // This tag is how Commands.Touch finds the player through FindWithTag.
        player.tag = "Player";
        player.AddComponent<Collider2D>();
        player.AddComponent<PlayerControls>();

        Add<SecondGameManager>("SecondGameManager", managers);
        Add<AddController>("AddController", managers).gameId = "example-game";
        var sound = Add<MOSoundManager>("MOSoundManager", managers);
        sound.musicSource = Add<AudioSource>("Music", sound.transform);
        sound.soundSource = Add<AudioSource>("Sounds", sound.transform);
        sound.bgMusic = Clip("music");
        sound.explosion = Clip("explosion");
        sound.shoot = Clip("shoot");
        sound.click = Clip("click");
        sound.unlockItem = Clip("unlock-item");
        sound.winGame = Clip("win-game");
        Add<CoinManager>("CoinManager", managers);
        Add<ComonOperator>("ComonOperator", managers);
        Add<WeaponUpgradeController>("WeaponUpgradeController", managers);
        var ballSetting = Add<BallSetting>("BallSetting", managers);
        ballSetting.BallSprites = new[] { Sprite("ball-red"), Sprite("ball-blue") };
        // The four colours are opaque white, green, blue and red.
        ballSetting.BallColors = new[] { new Color32(255, 255, 255, 255), new Color32(0, 255, 0, 255), new Color32(0, 0, 255, 255), new Color32(255, 0, 0, 255) };
        var config = Add<AppConfig>("AppConfig", managers);
        // Holds six entries, as many as the background sprites built on the next line.
        config.listRequirementNum = new List<int> { 0, 2, 5, 10, 50, 200 };
        config.listBackGroundUnlocked = Enumerable.Range(0, 6).Select(i => Sprite("background" + i)).ToList();
        config.listGunBody = Enumerable.Range(0, 2).Select(i => Sprite("gun-body" + i)).ToList();
        config.listGunWheel = Enumerable.Range(0, 2).Select(i => Sprite("gun-wheel" + i)).ToList();

        // Activation walks the tree depth first in creation order, calling Awake and then OnEnable
        // on each object before moving to the next. So the Managers children wake before the
        // Canvas and play field objects.
        scene.SetActive(true);
    }

    /// <summary>
    /// The parent is set first and localPosition after, so the given position is always relative to
    /// the parent; it defaults to zero.
    /// </summary>
    static GameObject Make(string name, Transform parent, Vector3 localPosition = default)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = localPosition;
        return go;
    }

    static T Add<T>(string name, Transform parent) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    static T AddAnimated<T>(string name, Transform parent) where T : Component
    {
        T component = Add<T>(name, parent);
        component.gameObject.AddComponent<Animator>();
        return component;
    }

    static Text Label(string name, Transform parent)
    {
        return Add<Text>(name, parent);
    }

    static GameObject Effect(string name, Transform parent)
    {
        return Add<ParticleSystem>(name, parent).gameObject;
    }

    static Image Art(Image image, string sprite)
    {
        image.sprite = Sprite(sprite);
        return image;
    }

    /// <summary>
    /// Each call makes a distinct object, so the Background image's background0 is not the same
    /// object as AppConfig's first background sprite, though both have that name.
    /// </summary>
    static Sprite Sprite(string name)
    {
        return new Sprite { name = name };
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }
}
