// A stand-in for the Unity engine: animator parameters, sprites, sound and UI text. Nothing is drawn;
// a sound prints its clip's name on standard output.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;

        /// <summary>
        /// In this stub isPlaying stays true until Stop is called, while Unity turns it false once
        /// a non-looping clip finishes.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            if (enabled)
            {
                isPlaying = true;
                Console.WriteLine("sound: " + clip.name);
            }
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (enabled)
            {
                Console.WriteLine("sound: " + clip.name);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}
