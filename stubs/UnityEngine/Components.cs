// A plain stand-in for the Unity engine, written for the scripts in src/: cameras, renderers, animators,
// audio and particles hold plain state that the scripts set and the host reads back.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth = 1280;
        public int pixelHeight = 720;

        // The enabled camera tagged MainCamera.
        public static Camera main
        {
            get { return Engine.Live().Where(each => each.tag == "MainCamera").Select(each => each.GetComponent<Camera>()).FirstOrDefault(camera => camera && camera.enabled); }
        }

        // An orthographic camera: the screen's height spans twice the orthographic size.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Rotation and perspective are ignored here. Unity's ScreenToWorldPoint also applies
            // the camera's rotation and, for a perspective camera, its projection.
            float unitsPerPixel = orthographicSize * 2 / pixelHeight;
            Vector3 cameraPosition = transform.position;
            return new Vector3(cameraPosition.x + (position.x - pixelWidth / 2f) * unitsPerPixel, cameraPosition.y + (position.y - pixelHeight / 2f) * unitsPerPixel, cameraPosition.z + position.z);
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Component
    {
        public Color startColor = Color.white;
        public Color endColor = Color.white;

        public Vector3[] positions { get; private set; } = new Vector3[0];

        public void SetPositions(Vector3[] positions)
        {
            this.positions = (Vector3[])positions.Clone();
        }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop in this stub; in Unity it turns false when a
            // non-looping clip ends.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class ParticleSystem : Component
    {
        public MainModule main;

        public struct MainModule
        {
            public float duration;
            public float startLifetimeMultiplier;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Button : Behaviour
    {
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public AudioMixer(string name)
        {
            this.name = name;
        }

        public AudioMixerSnapshot currentSnapshot { get; internal set; }

        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            // This always returns true, even for a name that was never exposed; Unity returns
            // false for a parameter the mixer does not expose.
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return parameters.TryGetValue(name, out value);
        }

        public override string ToString()
        {
            return name + string.Concat(parameters.Select(pair => " " + pair.Key + "=" + pair.Value.ToString("F2", System.Globalization.CultureInfo.InvariantCulture)));
        }
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixerGroup(string name, AudioMixer audioMixer)
        {
            this.name = name;
            this.audioMixer = audioMixer;
        }

        public AudioMixer audioMixer { get; }
    }

    public class AudioMixerSnapshot : Object
    {
        public AudioMixerSnapshot(string name, AudioMixer audioMixer)
        {
            this.name = name;
            this.audioMixer = audioMixer;
        }

        public AudioMixer audioMixer { get; }

        public void TransitionTo(float timeToReach)
        {
            // The switch happens at once and timeToReach is ignored; Unity blends toward the
            // snapshot over that many seconds.
            audioMixer.currentSnapshot = this;
        }
    }
}
