/*
 * Spawns the balls of each level. SetLevelSpawn loads numberSpawn and maxHealth from a JSON
 * TextAsset under Resources/Levels. On the first InGame frame of a level, Update rolls a size and
 * health for every ball and adds each ball's weight to ProcessManager.maxBallToShoot. It then
 * creates one ball per _timeDelaySpawn seconds at a random left or right point. While PopupManager
 * is in Transfer, the counters reset so the next InGame starts a new wave.
 */
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;
using System;

public class SpawnBallControls : SingletonOneScene<SpawnBallControls>
{
    public Transform[] LPoints;
    public Transform[] RPoints;
    public GameObject ballPrefabs;
    public Transform ballParent;
    [Range(0,4)]
    public int maxSize = 2;
    private int numberSpawn;
    protected Sprite sprite;
    private int maxHealth;
    protected bool _spawn;
    protected BallSize.BallSizeType[] ballSizes;
    protected int[] ballHealths;
    protected BallSize.BallSizeType ballSize;
    protected int ballHealth;
    protected Transform pointToSpawn;
    protected bool _leftSpawn;
    protected int _spawnTime;
    public float _timeDelaySpawn = 1.5f;
    protected float _timeCurrentDelaySpawn;
    protected BallDestroy ballDestroy;

    private TextAsset jsonStringResult;

    // Start is called before the first frame update
    void Start()
    {
        if(numberSpawn < 1)
        {
            // Level 0 is stored as 1, so the first run loads Levels/1.
            if(Singleton<LevelIndex>.PublicInstance.currentLevel == 0)
            {
                Singleton<LevelIndex>.PublicInstance.currentLevel = 1;
            }
            SetLevelSpawn(Singleton<LevelIndex>.PublicInstance.currentLevel);
        }

        ballDestroy = ballParent.GetComponent<BallDestroy>();
    }

    // Update is called once per frame
    void Update()
    {
        if( SingletonOneScene<PopupManager>.Instance.PopupCurrentType == PopupManager.PopupType.InGame)
        {
            if (!_spawn)
            {
                ballSizes = new BallSize.BallSizeType[numberSpawn];
                ballHealths = new int[numberSpawn];

                // Sizes, health and maxBallToShoot are rolled only when no ball of this wave has
                // spawned yet; Transfer sets _spawnTime back to 0.
                if (_spawnTime == 0)
                {
                    for (int i = 0; i < numberSpawn; i++)
                    {
                        RandomSize();
                        RandomHealth();
                        SetTotalBallToShootInLevel();
                        ballSizes[i] = ballSize;
                        ballHealths[i] = ballHealth;
                    }
                }


                RandomSpriteDisplay();


                _spawn = true;
            }

            if (_spawn)
            {
                if (_spawnTime < numberSpawn)
                {
                    // The delay starts at 0 after Transfer, so the first ball appears at once and
                    // each later one after _timeDelaySpawn, which is 1.5 seconds by default.
                    _timeCurrentDelaySpawn -= Time.deltaTime;
                    if (_timeCurrentDelaySpawn < 0)
                    {
                        RandomPoint();
                        InstanceBall(ballSizes[_spawnTime], ballHealths[_spawnTime]);

                        _spawnTime++;

                        _timeCurrentDelaySpawn = _timeDelaySpawn;
                    }
                    // _isEndSpawn stays false while balls remain to spawn and becomes true once
                    // all numberSpawn balls have been created.
                    ballDestroy._isEndSpawn = false;
                }
                else
                {
                    _spawn = false;
                    ballDestroy._isEndSpawn = true;
                }

            }
        }

        if (SingletonOneScene<PopupManager>.Instance.PopupCurrentType == PopupManager.PopupType.Transfer)
        {
            _spawnTime = 0;
            _spawn = false;
            _timeCurrentDelaySpawn = 0;
            Debug.Log("level " + Singleton<LevelIndex>.PublicInstance.currentLevel);
        }
    }

    void RandomSize()
    {
        ballSize = (BallSize.BallSizeType)UnityEngine.Random.Range(0, maxSize);
    }

    void RandomHealth()
    {
        // A size needs health of at least (size + 1) * 2. When maxHealth is too low, the size
        // drops by 1 or 2, but not from S2 below S1, and is checked again.
        if ( ( ((int)ballSize + 1) * 2 ) > maxHealth )
        {
            // For example, size 3 with maxHealth 6 needs 8, so it drops by 1 or 2; size 2 then
            // needs exactly 6 and passes.
            ballSize = (BallSize.BallSizeType)( (int)ballSize - UnityEngine.Random.Range(1, Mathf.Min(3, (int)ballSize + 1)) );
            RandomHealth();
        }
        else
        {
            // The lower bound is the size minimum plus a jitter of -1 to 1, and the upper bound
            // maxHealth is exclusive; size 1 with maxHealth 10 starts from 3, 4 or 5 and reaches
            // at most 9.
            ballHealth = UnityEngine.Random.Range(((int)ballSize + 1) * 2 + UnityEngine.Random.Range(-1,2), maxHealth);
        }
    }

    void RandomPoint()
    {
        int lLength = LPoints.Length;
        int rLength = RPoints.Length;
        int maxRandom = lLength + rLength;
        // Left and right points share one index range: with 3 left and 2 right points, 0 to 2 pick
        // a left point, and 3 and 4 pick right points 0 and 1.
        int randomPoint = UnityEngine.Random.Range(0, maxRandom);
        if(randomPoint < lLength)
        {
            pointToSpawn = LPoints[randomPoint];
            _leftSpawn = true;
        }
        else
        {
            pointToSpawn = RPoints[randomPoint - lLength];
            _leftSpawn = false;
        }
    }

    void InstanceBall(BallSize.BallSizeType sizeType, int heathB)
    {
        GameObject ball;
        ball = Instantiate(ballPrefabs, pointToSpawn.position, Quaternion.identity, ballParent);
        ball.GetComponent<BallHealth>().ballMaxHeath = heathB;
        ball.GetComponent<BallHealth>().displayBall = sprite;
        ball.GetComponent<BallSize>().ballSize = sizeType;
        ball.GetComponent<BallJumpScript>()._leftStart = _leftSpawn;
        ball.GetComponent<BallJumpScript>()._noGravity = true;
    }

    public void SetLevelSpawn(int levelNum)
    {
        float _cScale = 0.0f;

        // Levels 1 to 9 have their own file, and 10 to 299 share one file per ten (57 loads
        // Levels/50). From 300 on, Levels/300 is used with scaled health.
        if(levelNum < 10)
        {
            jsonStringResult = Resources.Load("Levels/" + levelNum, typeof(TextAsset)) as TextAsset;
        }
        else if(levelNum < 300)
        {
            int _fileLevel = (levelNum / 10) * 10;
            jsonStringResult = Resources.Load("Levels/" + _fileLevel, typeof(TextAsset)) as TextAsset;
        }
        else
        {
            jsonStringResult = Resources.Load("Levels/" + 300, typeof(TextAsset)) as TextAsset;
            _cScale = levelNum - 1;
        }


        if (jsonStringResult == null)
        {
            // A missing file falls back to Levels/300 with the same scaling as levels past 300.
            jsonStringResult = Resources.Load("Levels/300", typeof(TextAsset)) as TextAsset;
            _cScale = levelNum - 1;
        }

        // The JSON must hold numberSpawn and maxHealth; their values are parsed from their string
        // form.
        var dict = Json.Deserialize(jsonStringResult.text) as Dictionary<string, object>;
        numberSpawn = int.Parse(dict["numberSpawn"].ToString());
        int _maxHealth = int.Parse(dict["maxHealth"].ToString());
        // With _cScale 0 this is the file's value; otherwise it is the base times the level, so
        // base 20 at level 305 gives 20 * 304 + 20 = 6100.
        maxHealth = (int)( (_maxHealth * _cScale) + _maxHealth);

    }

    void RandomSpriteDisplay()
    {
        int randomIndex = UnityEngine.Random.Range(0, SingletonOneScene<BallSetting>.Instance.BallSprites.Length);
        sprite = SingletonOneScene<BallSetting>.Instance.BallSprites[randomIndex];
    }

    void SetTotalBallToShootInLevel()
    {
        switch (ballSize)
        {
            case BallSize.BallSizeType.S1:
                // The weights per size are 1, 3, 7 and 15; two S2 balls and one S1 give 7 shots
                // for 100 percent.
                SingletonOneScene<ProcessManager>.Instance.maxBallToShoot += 1;
                break;
            case BallSize.BallSizeType.S2:
                SingletonOneScene<ProcessManager>.Instance.maxBallToShoot += 3;
                break;
            case BallSize.BallSizeType.S3:
                SingletonOneScene<ProcessManager>.Instance.maxBallToShoot += 7;
                break;
            case BallSize.BallSizeType.S4:
                SingletonOneScene<ProcessManager>.Instance.maxBallToShoot += 15;
                break;
            default:
                break;
        }
    }
}
