/*
 * Plays sound effects and controls the camera's background music. SoundReady collects every
 * AudioClip under Resources/Sounds into a static list. GameSounds persists across scenes, loads
 * that list in Awake, and plays clips by name through an AudioSource on the scene's AudioListener
 * object. Mute flags and volumes are read from PlayerPrefs in Awake, and SetBGMVol writes the
 * music volume back under the same key.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SoundReady
{
    public static List<AudioClip> m_BtnSoundClips;
    /// <summary>
    /// Runs when the static Instance is created and gives an empty list. LoadSounds appends without
    /// clearing, so each call adds the clips again.
    /// </summary>
    public SoundReady()
    {
        m_BtnSoundClips = new List<AudioClip>();
    }
    public static SoundReady Instance = new SoundReady();
    public void LoadSounds()
    {
        UnityEngine.Object[] Clips = Resources.LoadAll<AudioClip>("Sounds");
        foreach(AudioClip clip in Clips)
        {
            m_BtnSoundClips.Add(clip);
        }
    }
}

public class GameSounds : MonoBehaviour {

    public static GameSounds Instance;

    public float m_Clip_Volume;
    public float m_BGM_Volume;//公用BGM的音量控制
    public const int m_MaxMaleSoundID = 20; //男声语音数量
    public const int m_MaxFemaleSoundID = 20; //女声语音数量

    public int m_BGM_on
    {
        get;
        set;
    }
    
    public int m_BGM_soundOn
    {
        get;
        set;
    }
	// Use this for initialization
	void Awake () 
    {
        // The last GameSounds to run Awake becomes Instance, and DontDestroyOnLoad keeps it alive
        // across scene loads.
        Instance = this;
        DontDestroyOnLoad(this.gameObject);

        
        SoundReady.Instance.LoadSounds();

        // Both flags default to 1 when nothing is saved. PlaySound treats an m_BGM_soundOn of 0 or
        // below as muted.
        m_BGM_soundOn = PlayerPrefs.GetInt("m_BGM_soundOn", 1);
        m_BGM_on = PlayerPrefs.GetInt("m_BGM_on", 1);//获取BGM标记
        m_BGM_Volume = PlayerPrefs.GetFloat("m_BGM_Volum", 1.0f);//获取BGM音量标记
        m_Clip_Volume = PlayerPrefs.GetFloat("m_Clip_Volum", 1.0f);//获取Clip音量标记

        // Resets any speed-up from Update's T key, since Time.timeScale outlives scene loads.
        Time.timeScale = 1;
	}


    public AudioListener mListener
    {
        get;
        set;
    }
    // Use this for initialization
    void Start()
    {
        mListener = Camera.main.GetComponent<AudioListener>();
        if (mListener == null)
        {
            Debug.LogError("mListener is null");
        }
    }
    /// <summary>
    /// 通过名字获得clip
    /// </summary>
    /// <param name="clipName"></param>
    /// <returns></returns>
    public AudioClip GetClip(string clipName)
    {
        // Linear search by name: the first clip with that name wins, and null is returned when
        // none matches.
        foreach(AudioClip clip in SoundReady.m_BtnSoundClips)
        {
            if(clip.name == clipName)
            {
                return clip;
            }
        }
        return null;
    }
    //需要被调用播放声音的地方
    public void PlaySound(string clipName, bool m_loop = false, float delaytime = 0f, float volume = 1.0f, float pitch = 1.0f)
    {
        if (m_BGM_soundOn <= 0)
            return;
        
        AudioClip m_Sound = GetClip(clipName);

        // The volume argument is replaced by the stored clip volume, so nothing plays whenever
        // m_Clip_Volume is 0.01 or less.
        volume = m_Clip_Volume;

        if (m_Sound != null && volume > 0.01f)
        {
            // Finds a listener in this order: the cached one, any in the scene, then one added to
            // the main camera or, failing that, to any camera.
            if (mListener == null)
            {
                mListener = FindObjectOfType(typeof(AudioListener)) as AudioListener;
                if (mListener == null)
                {
                    Camera mCamera = Camera.main;
                    if (mCamera == null)
                    {
                        mCamera = FindObjectOfType(typeof(Camera)) as Camera;
                    }
                    if (mCamera != null)
                    {
                        mListener = mCamera.gameObject.AddComponent<AudioListener>();
                    }
                }
            }

            if (mListener != null && mListener.enabled)
            {
                // Effects play from an AudioSource on the listener's object, which is added on
                // first use.
                AudioSource source = mListener.audio;

                if (source == null)
                {
                    source = mListener.gameObject.AddComponent<AudioSource>();
                }

                // Pitch is set on the shared source, so it stays in effect for later one-shots
                // until changed.
                source.pitch = pitch;

                // A looped clip replaces the source's clip and leaves loop set to true. One-shots
                // overlap on the source without touching its clip.
                if (m_loop)
                {
                    source.loop = true;
                    source.clip = m_Sound;
                    source.Play();
                }
                else
                {
                    source.PlayOneShot(m_Sound, volume);
                }
            }
        }
    }
    /// <summary>
    /// 设置BGM音量
    /// </summary>
    /// <param name="vol"></param>
    public void SetBGMVol(float vol)
    {
        Camera mCamera = Camera.main;
        if (mCamera == null)
        {
            mCamera = FindObjectOfType(typeof(Camera)) as Camera;
        }
        // Background music is the AudioSource on the camera tagged MainCamera, or on any camera
        // when none is tagged.
        AudioSource BGMAudio = mCamera.GetComponent<AudioSource>();
        BGMAudio.volume = vol;
        m_BGM_Volume = vol;
        // Awake reads this same "m_BGM_Volum" key, so the volume survives restarts.
        PlayerPrefs.SetFloat("m_BGM_Volum", vol);//保存音量大小
    }
    public void PauseBGM(bool b_Pause = true)
    {
        Camera mCamera = Camera.main;
        if (mCamera == null)
        {
            mCamera = FindObjectOfType(typeof(Camera)) as Camera;
        }
        AudioSource BGMAudio = mCamera.GetComponent<AudioSource>();

        if (BGMAudio == null)
        {
            Debug.LogError("can't find AudioSource");
            return;
        }
        BGMAudio.volume = m_BGM_Volume;

        // With b_Pause true, playing music pauses and stopped music starts. With false, stopped
        // music starts and playing music is left as is.
        if (b_Pause && BGMAudio.isPlaying)
        {
            BGMAudio.Pause();
        }
        else if (!BGMAudio.isPlaying)
        {
            BGMAudio.Play();
        }
    }
    public string GetRandSound(bool m_isMan,bool m_isCorrect)
    {
        int SoundId = 0;

        if (m_isMan)
        {
            // Random.Range with int arguments excludes the upper bound, so a count of 20 gives 0
            // to 19.
            int rand = UnityEngine.Random.Range(0, m_MaxMaleSoundID);
            if (m_isCorrect)
            {
                SoundId += 21000 + rand;
                //21 000 ~ 21 019 男生说Yes
            }
            else
            {
                SoundId += 22000 + rand;
                //22 000 ~ 22 019 男生说No
            }
        }
        else
        {
            int rand = UnityEngine.Random.Range(0, m_MaxFemaleSoundID);
            if (m_isCorrect)
            {
                SoundId += 31000 + rand;
                //31 000 ~ 31 019 女生说Yes
            }
            else
            {
                SoundId += 32000 + rand;
                //32 000 ~ 32 019 女生说No
            }
        }
        // For example, a female voice, a wrong answer and rand 4 give 32004 and the name
        // "SE_32004". The name only plays if a clip with exactly that name was loaded.
        return "SE_" + SoundId;
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.T))
        {
            // Any scale other than 8, including 0, becomes 8; the next press returns it to 1.
            if (Time.timeScale != 8)
            {
                Time.timeScale = 8;
            }else
            {
                Time.timeScale = 1;
            }
        }
    }
}
public class MySoundControl : MonoBehaviour
{
    public int m_SoundID;

    public void OnClick()
    {
        // For example, m_SoundID 21003 plays the clip named "SE_21003", under the same mute flag
        // and volume as other effects.
        GameSounds.Instance.PlaySound("SE_" + m_SoundID);
    }

}
