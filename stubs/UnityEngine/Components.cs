// A stand-in for the Unity engine (not Unity's code): the built-in components the scripts use.
// Nothing is drawn and no sound is made; each keeps the state its callers set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class Material : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        [NonSerialized] bool playing, paused;

        public bool isPlaying => playing && !paused;

        public void Play()
        {
            playing = true;
            paused = false;
        }

        public void Stop() => playing = paused = false;
        public void Pause() => paused = playing;
        public void UnPause() => paused = false;
    }

    public class Animator : Behaviour
    {
        /// <summary>The parameters set so far: bools, and triggers as true.</summary>
        [NonSerialized] readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
    }

    public class SpriteRenderer : Component
    {
        public Material material;
        public Color color = Color.white;

        public bool isVisible => gameObject.activeInHierarchy;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class Rigidbody2D : Component { }

    public class Collider2D : Behaviour
    {
        internal virtual float Radius => 0f;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override float Radius => radius;
    }
}
