/*
 * Plays clips on three AudioSources, one each for speech, background music and the qiaomen sound,
 * loading each clip by name through GameAttribute.GetMe().LoadClip. Every Play method stops its
 * source before checking the clip. A name that loads no clip therefore leaves that source silent,
 * not still playing its earlier clip.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// The three sources are set in the Inspector and used without null checks, so each must be
    /// assigned before any method here is called.
    /// </summary>
    public AudioSource andio_Speak;

    public AudioSource andio_backMusic;

    public AudioSource andio_qiaomen;


    void Awake()
    {
    }

    void Start()
    {

    }

    void Update()
    {

    }


    /// <summary>
    /// 动物说话声音的播放
    /// </summary>
    /// <param name="name">声音片段名称</param>
    /// <param name="loop">是否循环播放</param>
    public void PlaySpeak(string name, bool loop)
    {
        AudioClip clip = GameAttribute.GetMe().LoadClip(name);
        this.andio_Speak.Stop();
        if (clip != null)
        {
            this.andio_Speak.clip = clip;
            // The loop flag is set on every call, so a clip never inherits the loop setting of the
            // clip that played before it.
            this.andio_Speak.loop = loop;
            this.andio_Speak.Play();
        }
    }

    /// <summary>
    /// 巧门声音的播放
    /// </summary>
    /// <param name="name">声音片段名称</param>
    /// <param name="loop">是否循环播放</param>
    public void Playqiaomen(string name, bool loop)
    {
        AudioClip clip = GameAttribute.GetMe().LoadClip(name);
        this.andio_qiaomen.Stop();
        if (clip != null)
        {
            this.andio_qiaomen.clip = clip;
            this.andio_qiaomen.loop = loop;
            this.andio_qiaomen.Play();
        }
    }

    public void StopqiaomenAudio()
    {
        this.andio_qiaomen.Stop();
    }

    public void StopSpeakAudio()
    {
        this.andio_Speak.Stop();
    }

    public void StopBackMusic()
    {
        this.andio_backMusic.Stop();
    }

    /// <summary>
    /// Stops the speech and background sources; the qiaomen source is stopped separately through
    /// StopqiaomenAudio.
    /// </summary>
    public void StopAllAudio()
    {
        this.andio_Speak.Stop();
        this.andio_backMusic.Stop();
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="name">声音片段名称</param>
    /// <param name="loop">是否循环播放</param>
    public void PlayBackMusic(string name, bool loop)
    {
        AudioClip clip = GameAttribute.GetMe().LoadClip(name);
        this.andio_backMusic.Stop();
        if (clip != null)
        {
            this.andio_backMusic.clip = clip;
            this.andio_backMusic.loop = loop;
            this.andio_backMusic.Play();
        }
    }
}
