// Stand-in for the Unity engine (UnityEngine): physics bodies, colliders, renderers, audio and the
// camera, as plain data. No physics simulation, rendering or audio output: a sound prints a line.
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float angularDrag = 0.05f;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Collision
    {
        internal Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; private set; }
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        Material[] slots = new Material[1];
        public Material material { get { return slots[0]; } set { slots[0] = value; } }

        /// <summary>The getter hands out a copy, as in Unity.</summary>
        public Material[] materials { get { return (Material[])slots.Clone(); } set { slots = (Material[])value.Clone(); } }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        float level = 1f;
        public AudioClip clip;
        public float pitch = 1f;
        public bool isPlaying { get; private set; }

        /// <summary>Held between 0 and 1, as in Unity.</summary>
        public float volume { get { return level; } set { level = Mathf.Clamp(value, 0f, 1f); } }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { Console.WriteLine("sound " + clip.name + " at volume " + volumeScale.ToString("0.###")); }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("sound " + clip.name + " plays, volume " + volume.ToString("0.###") + ", pitch " + pitch.ToString("0.###"));
        }

        public void Stop()
        {
            isPlaying = false;
            Console.WriteLine("sound " + clip.name + " stops");
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class Camera : Behaviour
    {
        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main { get { GameObject o = GameObject.FindWithTag("MainCamera"); return o == null ? null : o.GetComponent<Camera>(); } }
        public float aspect { get { return (float)Screen.width / Screen.height; } }
    }
}
