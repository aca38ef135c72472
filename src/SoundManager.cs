/*
 * Keeps one persistent audio controller: background music on a single AudioSource and sound
 * effects spread over a pool of AudioSources. Start keeps the object alive across scene loads,
 * reads the two saved on/off flags through DataManager and applies them to the mixer. Each toggle
 * writes its new value straight back to DataManager. Effects are picked by casting a COMMON.eSE
 * value to an index into m_SE_AudioClipList, so the clip list order must follow that enum. Play_SE
 * hands clips to pool sources in turn through m_SE_AudioSourceIndex and skips sources that are
 * still playing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class SoundManager : MonoBehaviour
{
    public AudioMixer m_Mixer;
    public AudioMixerGroup m_BGMGroup;
    public AudioMixerGroup m_EffectGroup;

    public AudioClip m_MainMenuBGM;
    public AudioClip m_InGameBGM;
    public AudioSource m_BGM_AudioSource;

    public List<AudioClip> m_SE_AudioClipList = new List<AudioClip>();
    public List<AudioSource> m_SE_AudioSourceList = new List<AudioSource>();
    /// <summary>
    /// Position of the pool source used most recently. Play_SE advances it before use, so with more
    /// than one source the first request after start goes to source 1.
    /// </summary>
    int m_SE_AudioSourceIndex = 0;

    DataManager m_DataManager;

    private static SoundManager instance;

    /// <summary>
    /// Returns the cached instance. When the cache is empty or its object was destroyed (Unity's
    /// overloaded bool check), it searches the loaded scenes with FindObjectOfType, and it returns
    /// null when no SoundManager exists.
    /// </summary>
    public static SoundManager GetInstance()
    {
        if (!instance)
        {
            instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;
            if (!instance)
            {
                return null;
            }
        }
        return instance;
    }

    /// <summary>
    /// Clears the static reference so a later GetInstance searches again instead of returning this
    /// destroyed object.
    /// </summary>
    private void OnDestroy()
    {
        m_Mixer = null;
        m_BGMGroup = null;
        m_EffectGroup = null;
        m_MainMenuBGM = null;
        m_InGameBGM = null;
        m_BGM_AudioSource = null;

        m_SE_AudioClipList.Clear();
        m_SE_AudioClipList = null;
        m_SE_AudioSourceList.Clear();
        m_SE_AudioSourceList = null;

        m_DataManager = null;
        instance = null;
    }

    void Start()
    {
        DontDestroyOnLoad(gameObject);
        // Setting the instance here spares GetInstance a search.
        instance = this;

        m_DataManager = DataManager.Shard;

        // A missing key means nothing has been saved yet, so music defaults to on. A stored string
        // that is not true/false text would make bool.Parse throw.
        string BGMActiveString = m_DataManager.Load_Data("BGM_Sound");
        if (BGMActiveString == null)
        {
            BGMActiveString = bool.TrueString;
        }
        bool BGMActive = bool.Parse(BGMActiveString);

        // BGM_Active also saves the flag, so the default gets written on first launch.
        BGM_Active(BGMActive);

        string EffectActiveString = m_DataManager.Load_Data("Effect_Sound");
        if (EffectActiveString == null)
        {
            EffectActiveString = bool.TrueString;
        }
        bool EffectActive = bool.Parse(EffectActiveString);

        Effect_Active(EffectActive);

        Play_SE(COMMON.eSE.eSE_Circle);
    }

    /// <summary>
    /// Sets the exposed BGM_Volume mixer parameter to 0 for on and -80 for off, then stores the
    /// choice as "True"/"False" text under BGM_Sound for Start to read.
    /// </summary>
    public void BGM_Active(bool trigger)
    {
        if (trigger)
        {
            m_Mixer.SetFloat("BGM_Volume", 0);
        }
        else
        {
            m_Mixer.SetFloat("BGM_Volume", -80);
        }

        m_DataManager.Save_Data("BGM_Sound", trigger.ToString());
    }

    public void Effect_Active(bool trigger)
    {
        if (trigger)
        {
            m_Mixer.SetFloat("Effect_Volume", 0);
        }
        else
        {
            m_Mixer.SetFloat("Effect_Volume", -80);
        }

        m_DataManager.Save_Data("Effect_Sound", trigger.ToString());
    }

    /// <summary>
    /// Reports on only when the parameter reads exactly 0, the value BGM_Active writes for on. Any
    /// other level counts as off.
    /// </summary>
    public bool IsBGM()
    {
        float Volume;

        m_Mixer.GetFloat("BGM_Volume", out Volume);

        return Volume == 0 ? true : false;
    }

    public bool IsEffect()
    {
        float Volume;

        m_Mixer.GetFloat("Effect_Volume", out Volume);

        return Volume == 0 ? true : false;
    }

    public void Play_MainMenu_BGM()
    {
        m_BGM_AudioSource.clip = m_MainMenuBGM;
        m_BGM_AudioSource.Play();
    }

    public void Play_InGame_BGM()
    {
        m_BGM_AudioSource.clip = m_InGameBGM;
        m_BGM_AudioSource.Play();
    }

    public void Play_SE(COMMON.eSE _SE)
    {
        // The circle effect loops, so it is guarded: if any pool source already plays its clip,
        // the request is ignored.
        if(_SE == COMMON.eSE.eSE_Circle)
        {
            for (int index = 0; index < m_SE_AudioSourceList.Count; index++)
            {
                if (m_SE_AudioSourceList[index].clip == m_SE_AudioClipList[(int)_SE] && m_SE_AudioSourceList[index].isPlaying)
                {
                    return;
                }
            }
        }

        // Advance and wrap. With 4 sources, an index of 3 becomes 4, which exceeds Count - 1 = 3,
        // so it wraps to 0.
        m_SE_AudioSourceIndex++;
        if (m_SE_AudioSourceIndex > m_SE_AudioSourceList.Count - 1)
        {
            m_SE_AudioSourceIndex = 0;
        }

        AudioSource SE_AudioSource = m_SE_AudioSourceList[m_SE_AudioSourceIndex];
        if (SE_AudioSource.isPlaying == false)
        {
            SE_AudioSource.clip = m_SE_AudioClipList[(int)_SE];
            SE_AudioSource.Play();

            // Loop and volume are set per effect. The collision and piano branches leave loop as
            // the source last had it.
            if (_SE == COMMON.eSE.eSE_Circle)
            {
                SE_AudioSource.loop = true;
                SE_AudioSource.volume = 0.5f;
            }
            else if (_SE == COMMON.eSE.eSE_InGame_Collision)
            {
                SE_AudioSource.volume = 1.0f;
            }
            else if(_SE == COMMON.eSE.eSE_Piano_1 || _SE == COMMON.eSE.eSE_Piano_2 || _SE == COMMON.eSE.eSE_Piano_3
                || _SE == COMMON.eSE.eSE_Piano_4 || _SE == COMMON.eSE.eSE_Piano_5 || _SE == COMMON.eSE.eSE_Piano_6
                || _SE == COMMON.eSE.eSE_Piano_7 || _SE == COMMON.eSE.eSE_Piano_8)
            {
                SE_AudioSource.volume = 0.5f;
            }
            else
            {
                SE_AudioSource.loop = false;
                SE_AudioSource.volume = 1f;
            }
        }
        else
        {
            // The next source was busy, so the loop walks the ring from there and checks the busy
            // source itself last. If it comes back to that source with every source busy, the
            // effect is dropped.
            int OriginIndex = m_SE_AudioSourceIndex;

            while (true)
            {
                m_SE_AudioSourceIndex++;
                if (m_SE_AudioSourceIndex > m_SE_AudioSourceList.Count - 1)
                {
                    m_SE_AudioSourceIndex = 0;
                }

                SE_AudioSource = m_SE_AudioSourceList[m_SE_AudioSourceIndex];
                if (SE_AudioSource.isPlaying == false)
                {
                    SE_AudioSource.clip = m_SE_AudioClipList[(int)_SE];
                    SE_AudioSource.Play();

                    if (_SE == COMMON.eSE.eSE_Circle)
                    {
                        SE_AudioSource.loop = true;
                        SE_AudioSource.volume = 0.5f;
                    }
                    else if (_SE == COMMON.eSE.eSE_InGame_Collision)
                    {
                        SE_AudioSource.volume = 1.0f;
                    }
                    else if (_SE == COMMON.eSE.eSE_Piano_1 || _SE == COMMON.eSE.eSE_Piano_2 || _SE == COMMON.eSE.eSE_Piano_3
                    || _SE == COMMON.eSE.eSE_Piano_4 || _SE == COMMON.eSE.eSE_Piano_5 || _SE == COMMON.eSE.eSE_Piano_6
                    || _SE == COMMON.eSE.eSE_Piano_7 || _SE == COMMON.eSE.eSE_Piano_8)
                    {
                        SE_AudioSource.volume = 0.5f;
                    }
                    else
                    {
                        SE_AudioSource.loop = false;
                        SE_AudioSource.volume = 1f;
                    }
                    break;
                }

                if (m_SE_AudioSourceIndex == OriginIndex)
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Stops every pool source, including a looping circle effect, and restores loop and volume.
    /// The music source is not touched.
    /// </summary>
    public void Reset_Sound()
    {
        for (int i = 0; i < m_SE_AudioSourceList.Count; i++)
        {
            AudioSource SE_AudioSource = m_SE_AudioSourceList[i];

            SE_AudioSource.Stop();
            SE_AudioSource.loop = false;
            SE_AudioSource.volume = 1f;
        }
    }
}
