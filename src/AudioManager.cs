using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the customers' sounds in the main scene.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    /// <summary>
    /// The character sounds, one group per id.
    /// </summary>
    public List<NhomAmThanh> charterSounds;

    [System.Serializable]
    public class NhomAmThanh
    {
        public List<AudioClip> clips;
    }

    void Awake(){
        if (instance == null){
            instance = this;
        }
        else if(instance != this){
            Destroy(gameObject);
        }
    }
    public void playCharterSoundRandom(int id){
        List<AudioClip> clips = charterSounds[id].clips;
        GetComponent<AudioSource>().PlayOneShot(clips[Random.Range(0, clips.Count)]);
    }
}
