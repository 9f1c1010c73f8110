/*
 * Stores the hero's upgrade stats as JSON in a file under Application.persistentDataPath and hands
 * them out through HeroDataCurrent, which reads and parses that file on every get. LoadGameRawData
 * keeps only the text from the first {" to the last }. When the file is missing or has no such
 * span, it writes a default record built from the init* fields and returns it. SaveHeroData
 * overwrites the same file, so the next read sees the saved values.
 */
using System;
using UnityEngine;

public class HeroDataController : Singleton<HeroDataController>
{
    /// <summary>
    /// No parsed copy is cached, so each access is a file read plus a JsonUtility parse.
    /// </summary>
    public HeroData HeroDataCurrent
    {
        get
        {
            return LoadHeroData();
        }
    }

    private string jsonData;
    private string game_data = "jumpball_weapon.dat";

    /// <summary>
    /// These defaults apply only when no usable file exists, so changing them leaves an existing
    /// save as it is.
    /// </summary>
    public int initFireSpeed = 5;
    public int initFirePowerPercent = 100;
    public int initCoinPercent = 100;
    public int initCoinEaningOfflinePercent = 100;

    [Serializable]

    public class HeroData
    {
        /// <summary>
        /// JsonUtility maps these public fields by name, so a renamed field reads as 0 from an
        /// older save.
        /// </summary>
        public int fireSpeed;
        public int firePowerPercent;
        public int coinPercent;
        public int coinEaningOfflinePercent;
    }

    public HeroData GetHeroDataInstance(int fireSpeed, int firePowerPercent, int coinPercent, int coinEaningOfflinePercent)
    {
        return new HeroData
        {
            fireSpeed = fireSpeed,
            firePowerPercent = firePowerPercent,
            coinPercent = coinPercent,
            coinEaningOfflinePercent = coinEaningOfflinePercent
        };
    }

    public HeroData LoadHeroData()
    {
        string _jsonData = LoadGameRawData();
        return JsonUtility.FromJson<HeroData>(_jsonData);
    }

    public void SaveHeroData(HeroData heroData)
    {
        string _jsonString = JsonUtility.ToJson(heroData);
        SaveGameRawData(_jsonString);
    }

    private string InitDefaultHeroData()
    {
        HeroData _heroData = new HeroData
        {
            fireSpeed = initFireSpeed,
            firePowerPercent = initFirePowerPercent,
            coinPercent = initCoinPercent,
            coinEaningOfflinePercent = initCoinEaningOfflinePercent
        };
        string _jsonString = JsonUtility.ToJson(_heroData);
        SaveGameRawData(_jsonString);

        return _jsonString;
    }

   
    private void SaveGameRawData(string jsonString)
    {
        System.IO.File.WriteAllText(Application.persistentDataPath + "/" + game_data, jsonString);
    }

    private string LoadGameRawData()
    {
        if (System.IO.File.Exists(Application.persistentDataPath + "/" + game_data))
        {
            string _raw = System.IO.File.ReadAllText(Application.persistentDataPath + "/" + game_data);
            int _start = _raw.IndexOf("{\"");
            int _end = _raw.LastIndexOf('}');
            // If the braces are absent or out of order, the file is overwritten with defaults.
            jsonData = _start >= 0 && _end > _start ? _raw.Substring(_start, _end - _start + 1) : InitDefaultHeroData();
        }
        else
        {
            jsonData = InitDefaultHeroData();
        }

        return jsonData;
    }


}
