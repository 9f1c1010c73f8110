using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps a list of bullet instances split across the pooledObjects prefabs, with at most maxPooled
/// (20) bullets taken from each prefab tier.
/// </summary>
public class ObjectPooledControls : SingletonOneScene<ObjectPooledControls>
{
    public GameObject[] pooledObjects;
    public int pooledAmount = 5;
    public bool _isUpdate = true;
    protected int maxPooled = 20;
    protected int currentPooledAmount;
    protected int[] numberPooleds;

    [HideInInspector]
    public int _numberPooledShow;
    public int numberpooledTotal;
    public int pooledMoreAdd;
    public bool willGrow = true;
    public List<GameObject> pooledObjectList = new List<GameObject>();

    // Start is called before the first frame update
    void Start ()
    {
        numberPooleds = new int[pooledObjects.Length];
        // The pool size follows the hero's saved fireSpeed, so each upgrade to fire speed makes
        // the pool bigger.
        pooledAmount = Singleton<HeroDataController>.PublicInstance.HeroDataCurrent.fireSpeed;
        Debug.Log(pooledAmount);
        SettingNumberPooled();
        if (pooledObjects.Length > 0)
        {
            CreateObjectPooled();
        }
    }

    // Update is called once per frame
    void Update ()
    {
		if(_isUpdate)
        {
            // Rebuilds the pool once each time _isUpdate is set, as ResetGame does. pooledMoreAdd
            // adds 20 extra bullets until play starts again.
            pooledAmount = Singleton<HeroDataController>.PublicInstance.HeroDataCurrent.fireSpeed + pooledMoreAdd;
            ClearAllObjectPooled();
            SettingNumberPooled();
            CreateObjectPooled();
            Debug.Log(pooledObjectList.Count);
            _isUpdate = false;
        }

        // The speed boost only lasts for one round. It is cleared as soon as InGame is the current
        // popup, and the pool built during the transfer keeps its size.
        if (pooledMoreAdd != 0 && SingletonOneScene<PopupManager>.Instance.PopupCurrentType == PopupManager.PopupType.InGame)
        {
            pooledMoreAdd = 0;
        }
    }

    /// <summary>
    /// Chooses how many bullets come from each prefab tier. For example, pooledAmount 25 gives
    /// _tier 1, so tier 1 gets 5 bullets and tier 0 gets 15, which is 20 in total. Entries set
    /// earlier are never reset here.
    /// </summary>
    void SettingNumberPooled()
    {
        int _tier = pooledAmount / maxPooled;

        if(_tier == 0)
        {
            numberPooleds[_tier] = pooledAmount;
        }
        else if ( _tier < pooledObjects.Length )
        {
            numberPooleds[_tier] = pooledAmount - maxPooled * _tier;
            numberPooleds[_tier - 1] = maxPooled - numberPooleds[_tier];
        }
        else
        {   
            numberPooleds[pooledObjects.Length - 1] = maxPooled;
        }
    }

    /// <summary>
    /// Creates up to maxPooled bullets, each taken from the lowest tier that still has count left.
    /// Each bullet's damage is scaled by firePowerPercent, so 150 turns damage 10 into 15.
    /// </summary>
    void CreateObjectPooled()
    {
        currentPooledAmount = pooledAmount;
        numberpooledTotal = currentPooledAmount < maxPooled ? currentPooledAmount : maxPooled;

        _numberPooledShow = numberpooledTotal;  

        for (int i = 0; i < _numberPooledShow; i++)
        {
            for (int j = 0; j < numberPooleds.Length; j++)
            {
                if (numberPooleds[j] > 0)
                {
                    BulletControls _bullet = Instantiate(pooledObjects[j], transform).GetComponent<BulletControls>();
                    _bullet.damage = _bullet.damage * Singleton<HeroDataController>.PublicInstance.HeroDataCurrent.firePowerPercent / 100f;
                    _bullet.gameObject.SetActive(false);
                    pooledObjectList.Add(_bullet.gameObject);
                    numberPooleds[j]--;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so the old children are still present while
    /// the new pool is being created in the same Update.
    /// </summary>
    void ClearAllObjectPooled()
    {
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
            pooledObjectList.Clear();
            Debug.Log(pooledObjectList.Count);
        }
    }

    /// <summary>
    /// Hands out the first inactive bullet. When all are in use and willGrow is set, it
    /// instantiates one more bullet from the tier that matches pooledAmount, capped at the last tier,
    /// with its damage scaled by firePowerPercent like the rest of the pool.
    /// </summary>
    public GameObject GetPooledObject ()
    {
        for (int i = 0; i < _numberPooledShow; i++)
        {
            if (!pooledObjectList[i].activeInHierarchy)
            {
                return pooledObjectList[i];                
            }
        }

        if (willGrow)
        {
            int _tier = pooledAmount / maxPooled;
            int _rest = pooledAmount % maxPooled;

            // With pooledAmount 25, _tier is 1 and _rest is 5. Because 5 < 19, tier 0 is used.
            int _growTier = Mathf.Min(_tier == 0 ? 0 : _rest < 19 ? _tier - 1 :_tier, pooledObjects.Length - 1);

            GameObject _projectileObject = Instantiate(pooledObjects[_growTier], transform);
            _projectileObject.GetComponent<BulletControls>().damage *= Singleton<HeroDataController>.PublicInstance.HeroDataCurrent.firePowerPercent / 100f;
            pooledObjectList.Add(_projectileObject);
            _numberPooledShow ++;
            return _projectileObject;
        }
        return null;
    }

    /// <summary>
    /// Raises the pool for the next round and restarts through ResetGame. That sets _isUpdate,
    /// which makes the pool rebuild.
    /// </summary>
    public void AddMoreSpeed()
    {
        pooledMoreAdd = 20;
        SingletonOneScene<MOSoundManager>.Instance.PlaySoundUnlockItem();
        SingletonOneScene<PopupManager>.Instance.ResetGame();
    }
}
