// Stand-in for the Unity engine, not the real thing: sprites, renderers, camera, audio and
// animation kept as data for the host to read; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A blank sprite with a name.
    /// </summary>
    public class Sprite : Object
    {
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        [NonSerialized] private Material own;

        /// <summary>
        /// Each renderer has its own material.
        /// </summary>
        public Material material => own ??= new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public bool flipX;
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            get => positions.Length;
            set => Array.Resize(ref positions, value);
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// The camera of the active object tagged MainCamera.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2 * orthographicSize / Screen.height;
            Vector3 at = transform.position;
            return new Vector3(at.x + (position.x - Screen.width / 2f) * unitsPerPixel, at.y + (position.y - Screen.height / 2f) * unitsPerPixel, at.z + position.z);
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// A source plays until stopped; every clip started is logged in played for the host.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public static readonly List<string> played = new List<string>();

        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        [NonSerialized] private bool playing;

        public bool isPlaying => playing;

        public void Play()
        {
            playing = true;
            played.Add(clip?.name);
        }

        public void Stop()
        {
            playing = false;
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1)
        {
            played.Add(oneShot.name);
        }
    }

    public struct AnimatorStateInfo
    {
        public int nameHash;
    }

    /// <summary>
    /// Starts in states[0] whenever its object is activated; a state with a length above zero
    /// moves on to the next state after that many seconds.
    /// </summary>
    public class Animator : Behaviour
    {
        public string[] states = new string[0];
        public float[] lengths = new float[0];
        [NonSerialized] public string state;
        [NonSerialized] private float stateTime;

        public void Play(string stateName)
        {
            state = stateName;
            stateTime = 0;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { nameHash = StringToHash(state) };
        }

        /// <summary>
        /// Transitions here are instant.
        /// </summary>
        public bool IsInTransition(int layerIndex)
        {
            return false;
        }

        public static int StringToHash(string name)
        {
            return name == null ? 0 : name.GetHashCode();
        }

        internal void Restart()
        {
            Play(states.Length > 0 ? states[0] : null);
        }

        internal void Advance(float deltaTime)
        {
            int index = Array.IndexOf(states, state);
            stateTime += deltaTime;
            if (index >= 0 && index + 1 < states.Length && lengths[index] > 0 && stateTime >= lengths[index])
            {
                Play(states[index + 1]);
            }
        }
    }

    public class Animation : Behaviour
    {
        [NonSerialized] public string playing;

        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }
    }
}
