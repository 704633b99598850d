// Stand-in for the Unity engine (UnityEngine): renderers, materials, sprites and audio that only hold values.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material material { get; set; }
        public bool receiveShadows { get; set; } = true;
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        // Clip names of the plays made while not muted.
        public static List<string> Played = new List<string>();

        public bool mute { get; set; }

        /// <summary>
        /// Unlike Unity, no sound is played; an unmuted call only logs and records the clip's name.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
            if (mute || clip == null)
                return;
            Debug.Log("[sound] " + clip.name);
            Played.Add(clip.name);
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off,
        On
    }
}
