// Stand-in for the Unity engine's rendering, animation, audio and camera components. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Material material;
        public int sortingOrder;
    }

    public class TrailRenderer : Behaviour
    {
        public string sortingLayerName;
        public int sortingOrder;
        public float startWidth = 0.1f;
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
    }

    // Keeps its parameters so that they can be read.
    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = true; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) ? (int)v : 0;
        internal override void OnCopied()
        {
            base.OnCopied();
            parameters = new Dictionary<string, object>(parameters);
        }
    }

    // A name and a length in seconds.
    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        float startedAt = float.NegativeInfinity;

        // The start program hears each sound that starts.
        public static event Action<AudioSource> played;

        // Playing while its clip's length runs on the frame clock.
        public bool isPlaying => clip != null && Engine.realTime < startedAt + clip.length;

        public void Play()
        {
            startedAt = Engine.realTime;
            played?.Invoke(this);
        }
    }

    // An orthographic camera over a fixed screen of 1280 x 720 pixels.
    public class Camera : Behaviour
    {
        public const float screenWidth = 1280, screenHeight = 720;
        public float orthographicSize = 5;

        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera");

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / screenHeight;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - screenWidth / 2) * unit, c.y + (p.y - screenHeight / 2) * unit, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / screenHeight;
            Vector3 c = transform.position;
            return new Vector3(screenWidth / 2 + (p.x - c.x) / unit, screenHeight / 2 + (p.y - c.y) / unit, p.z - c.z);
        }
    }
}

namespace UnityStandardAssets.CinematicEffects
{
    // Stand-in for the outside camera effect: its settings only.
    public class LensAberrations : UnityEngine.MonoBehaviour
    {
        public struct Effect
        {
            public bool enabled;
            public UnityEngine.Color color;
        }

        public Effect vignette;
        public Effect chromaticAberration;
    }
}
