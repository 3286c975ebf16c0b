using System;
using System.Collections.Generic;
using Com;
using UnityEngine;

/// <summary>
/// The scene's named sound groups. Each group plays a random one of its clips through its own
/// audio source; an overlay plays on a free extra source of the group.
/// </summary>
public class SceneSoundManager : MonoBehaviour
{
    [Serializable]
    private class SoundGroup
    {
        public string Name;
        public List<AudioClip> Clips;
        [HideInInspector]
        public List<AudioSource> Sources = new List<AudioSource>();
    }

    [SerializeField] private List<SoundGroup> _groups;

    private static SceneSoundManager _instance;

    private void Awake()
    {
        _instance = this;
        _groups.ForEach(a => a.Sources.Add(gameObject.AddComponent<AudioSource>()));
    }

    public static AudioSource SoundPlayRandom(string name)
    {
        return SoundPlayRandom(name, 0f, false);
    }

    public static AudioSource SoundPlayRandom(string name, float delay)
    {
        return SoundPlayRandom(name, delay, false);
    }

    public static AudioSource SoundPlayRandom(string name, bool isOverlay)
    {
        return SoundPlayRandom(name, 0f, isOverlay);
    }

    /// <summary>
    /// isOverlay lets the clip play over the group's sound still playing; otherwise the group's
    /// sound restarts with the new clip. Returns the source played, or null for an unknown group.
    /// </summary>
    public static AudioSource SoundPlayRandom(string name, float delay, bool isOverlay)
    {
        SoundGroup group = _instance != null ? _instance._groups.Find(a => a.Name == name) : null;
        if (group == null)
        {
            Debug.Log("SceneSoundManager: no sound group " + name);
            return null;
        }

        AudioSource source = group.Sources[0];
        if (isOverlay)
        {
            source = group.Sources.Find(a => !a.isPlaying);
            if (source == null)
            {
                source = _instance.gameObject.AddComponent<AudioSource>();
                group.Sources.Add(source);
            }
        }

        source.clip = group.Clips.PeekRandomItem();
        source.PlayDelayed(delay);
        return source;
    }
}
