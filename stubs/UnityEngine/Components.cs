// Stands in for the Unity engine's physics, rendering, animation and sound components. Nothing is
// rendered or heard: they only record what they were told.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A sphere of the given radius at its object's position.
    /// </summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class Collision
    {
        public GameObject gameObject { get; }

        internal Collision(GameObject other) => gameObject = other;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class Animation : Behaviour
    {
        string clip;

        public bool isPlaying => clip != null;
        /// <summary>
        /// Plays the default clip.
        /// </summary>
        public void Play() => clip = "";
        public void Play(string animation) => clip = animation;
        public bool IsPlaying(string name) => clip == name;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        string state = "";

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
        public void Play(string stateName) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state) => this.state = state;
        public bool IsName(string name) => state == name;
    }

    /// <summary>
    /// There is no clip or sound device: a sound plays only in the frame that started it.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        internal override void EngineUpdate() => isPlaying = false;
    }

    public class CanvasRenderer
    {
        float alpha = 1;

        public float GetAlpha() => alpha;
        public void SetAlpha(float alpha) => this.alpha = alpha;
    }
}
