// Stand-in for Unity's built-in components and services (UnityEngine, UnityEngine.UI,
// UnityEngine.Analytics): renderers, text, camera, particle systems, animator, audio, the Social API
// (Google Play Games behind it) and analytics. Nothing is drawn or heard; services print one line.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";

        /// <summary>
        /// Centred on the object, sized by its localScale.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, transform.localScale);
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect = 9f / 16f;

        public static Camera main => Host.objects.SelectMany(x => x.components.OfType<Camera>()).FirstOrDefault();

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var d = p - transform.position;
            return new Vector3(d.x / (2 * orthographicSize * aspect) + 0.5f, d.y / (2 * orthographicSize) + 0.5f, d.z);
        }
    }

    /// <summary>
    /// Plays for duration seconds, or on and on when it loops; plays when activated. Play and Pause
    /// act on this system alone.
    /// </summary>
    public class ParticleSystem : Component
    {
        public float duration = 5f;
        public bool loop = true;

        float time;
        bool playing, paused;

        public bool isPlaying => playing && !paused;

        public void Play(bool withChildren = true)
        {
            playing = true;
            paused = false;
        }

        public void Pause(bool withChildren = true) => paused = true;

        public void Stop()
        {
            playing = paused = false;
            time = 0;
        }

        internal override void Activate()
        {
            Stop();
            Play();
        }

        internal override void Tick(float deltaTime)
        {
            if (isPlaying && (time += deltaTime) >= duration && !loop)
            {
                Stop();
            }
        }
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    public struct AnimatorStateInfo
    {
        public float length;
        public float normalizedTime;
        public int shortNameHash;
    }

    /// <summary>
    /// Plays the states the host gives it, looping; each event calls its method by name on the
    /// object's behaviours each time the playhead passes it. Replays its first state when enabled.
    /// </summary>
    public class Animator : Behaviour
    {
        public List<AnimationClip> states = new List<AnimationClip>();

        AnimationClip current;
        float time;
        bool playing;

        AnimationClip Current => current ?? states[0];

        public static int StringToHash(string name) => name.GetHashCode();

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
            => new AnimatorStateInfo { length = Current.length, normalizedTime = time / Current.length, shortNameHash = StringToHash(Current.name) };

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) => Play(StringToHash(stateName), layer, normalizedTime);

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f)
        {
            current = states.Find(s => StringToHash(s.name) == stateNameHash);
            time = normalizedTime * current.length;
            playing = true;
        }

        public void Stop() => playing = false;

        internal override void Activate() => Play(states[0].name);

        internal override void Tick(float deltaTime)
        {
            var from = time;
            time += playing ? deltaTime : 0;
            foreach (var e in Current.events)
            {
                if (Math.Floor((time - e.time) / Current.length) > Math.Floor((from - e.time) / Current.length))
                {
                    gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => m.Call(e.functionName));
                }
            }
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("audio: " + clip.name);
    }

    public static class Social
    {
        public static void ShowAchievementsUI() => Console.WriteLine("social: achievements shown");

        public static void ShowLeaderboardUI() => Console.WriteLine("social: leaderboard shown");
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Console.WriteLine("analytics: " + customEventName + " " + string.Join(", ", eventData.Select(x => x.Key + "=" + x.Value)));
        }
    }
}

// Imported by the scripts, nothing of them called.
namespace Vectrosity
{
}

namespace UnityEngine.Experimental.Director
{
}
