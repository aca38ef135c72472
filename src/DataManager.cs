/*
 * Wraps PlayerPrefs in a singleton that persists across scenes and is created on first access to
 * Shard. Save_Data and Load_Data pass both the key name and the value through DataSEED.SEED with
 * _SeedKey, so a load finds a saved value only if the same key text encrypts to the same stored
 * key. Load_Data turns a missing entry into null. The Korean variants read and write plain keys
 * and values.
 */
using UnityEngine;

/**
 * 데이터매니저
 */
public class DataManager : MonoBehaviour
{
    private static DataManager _instance = null;
    private static GameObject _container;

    /// <summary>
    /// A 16-byte (128-bit) key used for both saving and loading; changing it leaves earlier
    /// encrypted entries unreadable.
    /// </summary>
    private byte[] _SeedKey = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 }; // 128비트 KEY

    void OnDestroy()
    {
        _instance = null;
        _container = null;
    }

    /**
     * 인스턴스 생성
     */
    public static DataManager Shard
    {
        get
        {
            if(_instance==null)
            {
                // Creates a host object and adds the component, whose Awake also sets _instance.
                _container = new GameObject();
                _container.name = "DataManagerContainer";
                _instance = _container.AddComponent(typeof(DataManager)) as DataManager;

                if (_instance == null)
                {
                    Debug.Log("DataManager null");
                }
            }
            return _instance;
        }
    }

    void Awake()
    {
        if (_instance != null)
        {
            Destroy(this);
        }
        _instance = this;
        // Passing the component keeps its whole GameObject across scene loads.
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// 데이터 쓰기 (암호화)
    /// </summary>
    public void Save_Data(string _key, string _value)
    {
        string key = DataSEED.SEED.Encrypt(_key, _SeedKey);
        string value = DataSEED.SEED.Encrypt(_value, _SeedKey);
        PlayerPrefs.SetString(key, value);
    }

    /// <summary>
    /// 데이터 로드 (암호화)
    /// </summary>
    public string Load_Data(string _key)
    {
        string key = DataSEED.SEED.Encrypt(_key, _SeedKey);

        // PlayerPrefs.GetString returns an empty string for a missing key.
        string data = PlayerPrefs.GetString(key);

        string returnData = null;

        // A missing key leaves data empty, so the method returns null, which callers test for.
        if (_key != string.Empty && data != string.Empty)
        {
            returnData = DataSEED.SEED.Decrypt(data, _SeedKey);
        }

        return returnData;
    }

    /// <summary>
    /// 데이터 쓰기 (암호화 X)
    /// </summary>
    public void Save_KoreanData(string _key, string _value)
    {
        PlayerPrefs.SetString(_key, _value);
    }

    /// <summary>
    /// 데이터 로드 (암호화 X)
    /// </summary>
    public string Load_KoreanData(string _key)
    {
        // Returns an empty string, not null, when the key is missing, unlike Load_Data.
        return PlayerPrefs.GetString(_key);
    }


    public void Delete_AllData()
    {
        // Removes every PlayerPrefs entry, encrypted and plain alike.
        PlayerPrefs.DeleteAll();
    }
}
