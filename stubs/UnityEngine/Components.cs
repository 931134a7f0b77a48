// Stand-in for the Unity engine: the built-in components and assets the game's scripts use
// (Renderer, Material, textures, TextAsset, colliders, Rigidbody, audio, Camera, legacy Animation,
// the legacy particle emitter). Art and sound are blank placeholders with a name. Not Unity's code.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material current;

        public bool enabled = true;

        public Material material
        {
            get
            {
                if (current == null)
                    current = new Material { name = name };
                return current;
            }
            set { current = value; }
        }

        /// <summary>
        /// In Unity, sharedMaterial is the material every renderer using it shares, and material
        /// makes this renderer's own copy. Here both are one material per renderer, so a colour set
        /// through sharedMaterial changes this renderer only.
        /// </summary>
        public Material sharedMaterial
        {
            get { return material; }
            set { material = value; }
        }

        internal override void Copied()
        {
            current = null;
        }
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
        public Texture mainTexture;
        internal Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
            offsets[propertyName] = offset;
        }
    }

    public class Texture : Object { }

    public sealed class Texture2D : Texture { }

    public class TextAsset : Object
    {
        internal string content = "";

        public string text { get { return content; } }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        /// <summary>
        /// Unity gives the world bounds of the collider's shape; this base gives a zero-size box at
        /// the object's position.
        /// </summary>
        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 scaled = Vector3.Scale(s, size);
                scaled = new Vector3(Mathf.Abs(scaled.x), Mathf.Abs(scaled.y), Mathf.Abs(scaled.z));
                // Rotation is ignored: Unity gives the axis-aligned box around the rotated
                // collider, while here the centre and size are only scaled.
                return new Bounds(transform.position + Vector3.Scale(s, center), scaled);
            }
        }
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
    }

    public sealed class AudioClip : Object { }

    // Records what plays: each clip started is printed with its volume.
    public sealed class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;
        public bool playOnAwake = true;
        private bool playing;

        /// <summary>
        /// Stays true after Play until Stop or Pause, since no clip ever ends here; in Unity it
        /// turns false when the clip finishes.
        /// </summary>
        public bool isPlaying { get { return playing; } }

        public void Play()
        {
            playing = true;
            Host.Record("audio", name + " plays " + (clip != null ? clip.name : "") + " at " + volume);
        }

        public void Stop()
        {
            playing = false;
        }

        public void Pause()
        {
            playing = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Host.Record("audio", name + " plays " + (clip != null ? clip.name : "") + " at " + volume * volumeScale);
        }
    }

    public sealed class Camera : Behaviour
    {
        // The enabled camera tagged MainCamera.
        public static Camera mainCamera
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled)
                        return c;
                }
                return null;
            }
        }

        // A ray from the camera along its view, through the screen point.
        public Ray ScreenPointToRay(Vector3 position)
        {
            // Not Unity's projection: the camera's fieldOfView is ignored. The view spans 0.5 up
            // and down at depth 1, about 53 degrees from bottom to top.
            Vector3 offset = new Vector3((position.x - Screen.width / 2f) / Screen.height, (position.y - Screen.height / 2f) / Screen.height, 1f);
            return new Ray(transform.position, transform.rotation * offset);
        }
    }

    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2
    }

    public enum AnimationCullingType
    {
        AlwaysAnimate,
        BasedOnRenderers
    }

    public sealed class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; }
    }

    public sealed class AnimationClip : Object
    {
        internal float length = 1f;
        internal List<AnimationEvent> events = new List<AnimationEvent>();

        public void AddEvent(AnimationEvent evt)
        {
            events.Add(evt);
        }
    }

    public sealed class AnimationState
    {
        internal AnimationClip stateClip;
        internal bool playing;
        internal WrapMode mode = WrapMode.Default;

        public float speed = 1f;
        public float time { get; set; }

        public AnimationClip clip { get { return stateClip; } }
        public float length { get { return stateClip.length; } }

        public float normalizedTime
        {
            get { return time / length; }
            set { time = value * length; }
        }

        public WrapMode wrapMode
        {
            get { return mode; }
            set { mode = value; }
        }
    }

    // Legacy animation: clips by name; a clip the scene would hold is a blank one of length 1.
    public sealed class Animation : Behaviour, IEnumerable
    {
        internal Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        private AnimationClip defaultClip;

        public WrapMode wrapMode = WrapMode.Default;
        public AnimationCullingType cullingType;

        public AnimationClip clip
        {
            get
            {
                if (defaultClip == null)
                    foreach (AnimationState s in states.Values)
                        return defaultClip = s.clip;
                if (defaultClip == null)
                    defaultClip = this[name].clip;
                return defaultClip;
            }
            set { defaultClip = value; }
        }

        internal override void Copied()
        {
            Dictionary<string, AnimationState> own = new Dictionary<string, AnimationState>();
            foreach (KeyValuePair<string, AnimationState> s in states)
                own[s.Key] = new AnimationState { stateClip = s.Value.clip, speed = s.Value.speed, mode = s.Value.mode };
            states = own;
        }

        public AnimationState this[string name]
        {
            get
            {
                // For a name the component lacks, Unity returns null; here a blank state is made
                // and kept.
                if (!states.TryGetValue(name, out AnimationState state))
                {
                    state = new AnimationState { stateClip = new AnimationClip { name = name } };
                    states[name] = state;
                }
                return state;
            }
        }

        public bool Play()
        {
            return Play(clip.name);
        }

        public bool Play(string animation)
        {
            foreach (AnimationState s in states.Values)
                s.playing = false;
            AnimationState state = this[animation];
            state.playing = true;
            state.time = 0;
            return true;
        }

        public void CrossFade(string animation, float fadeLength)
        {
            // Nothing blends here: fadeLength is ignored and the clip starts at once, as Play
            // does.
            Play(animation);
        }

        public void Stop()
        {
            foreach (AnimationState s in states.Values)
            {
                s.playing = false;
                s.time = 0;
            }
        }

        /// <summary>
        /// Empty; Unity applies the current state's pose to the object, but nothing is posed here.
        /// </summary>
        public void Sample() { }

        // Moves the playing clips on by dt, firing the events they pass; a clip that ends stops
        // and rewinds unless it loops.
        internal void Advance(float dt)
        {
            foreach (AnimationState s in new List<AnimationState>(states.Values))
            {
                if (!s.playing)
                    continue;
                float before = s.time;
                s.time += dt * s.speed;
                foreach (AnimationEvent e in s.clip.events.ToArray())
                    if (e.time > before && e.time <= s.time)
                        gameObject.SendMessage(e.functionName, null, SendMessageOptions.DontRequireReceiver);
                if (s.time < s.length)
                    continue;
                WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
                if (mode == WrapMode.Loop)
                    s.time %= s.length;
                else
                {
                    s.playing = false;
                    s.time = 0;
                }
            }
        }

        public bool IsPlaying(string name)
        {
            return states.TryGetValue(name, out AnimationState state) && state.playing;
        }

        public IEnumerator GetEnumerator()
        {
            return new List<AnimationState>(states.Values).GetEnumerator();
        }
    }

    public struct Particle
    {
        public Vector3 position { get; set; }
        public float energy { get; set; }
    }

    public class ParticleEmitter : Component
    {
        public Particle[] particles = new Particle[0];
    }
}
