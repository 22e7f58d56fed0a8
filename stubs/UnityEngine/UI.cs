// Stands in for the Unity engine's UI, navigation and scene namespaces, with only the members the
// game's scripts call. Nothing is drawn.
using System;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public CanvasRenderer canvasRenderer { get; } = new CanvasRenderer();

        /// <summary>
        /// Records the alpha faded to; there is no fade to draw.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasRenderer.SetAlpha(alpha);
    }

    public class Image : Graphic
    {
        float fill = 1;

        public float fillAmount
        {
            get => fill;
            set => fill = Math.Clamp(value, 0f, 1f);
        }
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.AI
{
    /// <summary>
    /// Walks its object straight toward the destination; there is no navigation mesh.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, stoppingDistance;
        Vector3? destination;
        bool stopped;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        public void Stop() => stopped = true;

        internal override void EngineUpdate()
        {
            if (destination.HasValue && !stopped)
                transform.position = Vector3.MoveTowards(transform.position, destination.Value, speed * Time.deltaTime);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Present so that the scripts' using of this namespace resolves; nothing here calls it.
    /// </summary>
    public struct Scene
    {
    }
}
