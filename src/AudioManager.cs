/*
 * Plays named sounds, each through its own AudioSource on one shared object. The instance getter
 * creates that object on first use. m_AudioSource maps a sound name to its source, which is
 * created and given a clip from AssetsBundleManager the first time that name is played.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour
{
    public Dictionary<string, AudioSource> m_AudioSource = new Dictionary<string, AudioSource>();

    private static AudioManager m_Instance;

    public static AudioManager instance { 
        get
        {
            if (m_Instance != null)
            {
                return m_Instance;
            }
            GameObject theObj = new GameObject();
            m_Instance = theObj.AddComponent<AudioManager>();

            return m_Instance;
        }        
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public void PlayAudio(string audio, bool loop = false)
    {
        if (m_AudioSource.ContainsKey(audio))
        {
            // Play restarts a sound that is already playing. loop is set on every call, so one
            // name can switch between looping and one-shot play.
            m_AudioSource[audio].Play();
            m_AudioSource[audio].loop = loop;
        }
        else
        {
            m_AudioSource.Add(audio, gameObject.AddComponent<AudioSource>());
            m_AudioSource[audio].clip = AssetsBundleManager.instance.GetAudioClip(audio, "Audios", false);
            m_AudioSource[audio].Play();
            m_AudioSource[audio].loop = loop;
        }
    }

    public void StopAudio(string audio)
    {
        // Unknown names are ignored.
        if (m_AudioSource.ContainsKey(audio))
        {
            m_AudioSource[audio].Stop();
        }
    }
  
}
