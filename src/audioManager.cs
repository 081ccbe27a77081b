/*
 * Sound manager created on demand by GetInstance as a persistent object. It uses three
 * AudioSources: a looping one for background music, one for a single replaceable effect, and one
 * for overlapping one-shot effects.
 */
using UnityEngine;

/// <summary>
/// 声音管理类：背景音乐、按钮音效、音效
/// </summary>
public class audioManager : MonoBehaviour
{
    /// <summary>
    /// Set only by GetInstance, so the first call decides the object that all later calls return.
    /// </summary>
    static audioManager instance;

    //背景音乐
    AudioSource musicSource;
    //同时只播一个的音效（可循环）
    AudioSource singleSource;
    //普通音效
    AudioSource effectSource;

    //背景音乐路径
    public string mainMusicPath = "music/bgMusic";
    //按钮音效路径
    public string btnClickPath = "music/btnCommon";

    public static audioManager GetInstance()
    {
        if (instance == null)
        {
            var obj = new GameObject();
            obj.name = "audioManager";
            // AddComponent runs Awake at once, so the sources exist before the instance is
            // returned.
            instance = obj.AddComponent(typeof(audioManager)) as audioManager;
        }
        return instance;
    }

    void Awake()
    {
        // Keeps the sources alive across scene loads, so music is not cut by a scene change.
        DontDestroyOnLoad(gameObject);
        musicSource = gameObject.AddComponent<AudioSource>();
        musicSource.loop = true;
        singleSource = gameObject.AddComponent<AudioSource>();
        effectSource = gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// 播放背景音乐（从头开始）
    /// </summary>
    public void PlayMainMuisc()
    {
        // Reloads and assigns the clip each time, so calling this again restarts the music from
        // the start.
        musicSource.clip = Resources.Load<AudioClip>(mainMusicPath);
        musicSource.Play();
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    public void PlaySoundEffect(string path)
    {
        // PlayOneShot on a shared source lets several effects overlap without stopping each other.
        effectSource.PlayOneShot(Resources.Load<AudioClip>(path));
    }

    /// <summary>
    /// 播放音效，先停掉上一个
    /// </summary>
    public void PlaySingleSoundEffect(string path, bool loop)
    {
        // Stopping first means only one sound plays on this source; with loop true it repeats
        // until StopSoundEffect or the next call.
        singleSource.Stop();
        singleSource.clip = Resources.Load<AudioClip>(path);
        singleSource.loop = loop;
        singleSource.Play();
    }

    /// <summary>
    /// 按钮音效
    /// </summary>
    public void PlayButtonClick()
    {
        PlaySoundEffect(btnClickPath);
    }

    /// <summary>
    /// 停止音效
    /// </summary>
    public void StopSoundEffect()
    {
        // Affects only the single-effect source; one-shot effects and music keep playing.
        singleSource.Stop();
    }
}
