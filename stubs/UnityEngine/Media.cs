// Part of the stand-in for the Unity engine (not the engine): immediate-mode GUI (recorded, not
// drawn), textures, audio (recorded, not heard), camera, renderer, Resources and animation.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class GUI
    {
        public static List<string> Drawn = new List<string>();
        public static void Label(Rect position, string text) { Drawn.Add(text); }
        public static bool Button(Rect position, string text) { Drawn.Add(text); return Host.clicks.Remove(text); }
        // True in each frame while the host holds that label down.
        public static bool RepeatButton(Rect position, string text) { Drawn.Add(text); return Host.HeldLabels.Contains(text); }
    }
    public class GUISkin : Object { }
    public class Texture : Object { }
    public class Sprite : Object { }
    public class GUITexture : Behaviour { public Texture texture; }

    public class AudioClip : Object { public float length; }
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;
        public List<AudioClip> PlayedOneShots = new List<AudioClip>();
        bool On { get { return enabled && gameObject.activeInHierarchy; } }
        // Like Unity, a disabled or inactive source plays nothing.
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { if (On) PlayedOneShots.Add(clip); }
    }
    public class AudioListener : Behaviour { public static bool pause; }
    public class Camera : Behaviour { }
    public class Material : Object { public Color color = Color.white; public Texture mainTexture; }
    public class Renderer : Behaviour
    {
        Material m;
        public Material material { get { return m ?? (m = new Material()); } set { m = value; } }
    }

    public static class Resources
    {
        public static string Root = "Resources";   // the Resources folder, relative to the current directory
        // Any file "<Root>/<path>.<ext>" loads as a blank placeholder texture.
        public static Object Load(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            var full = Path.GetFullPath(Path.Combine(Root, path));
            var dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir) || Directory.GetFiles(dir, Path.GetFileName(full) + ".*").Length == 0) return null;
            return new Texture { name = Path.GetFileName(full) };
        }
    }

    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public class AnimationClip : Object { public WrapMode wrapMode; public float length; }
    public class AnimationState { public string name; public WrapMode wrapMode; public float speed = 1f; }
    // Legacy Animation: no clip is sampled; it keeps which clip plays.
    public class Animation : Behaviour
    {
        string playing;
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationClip clip;
        public AnimationState this[string name]
        {
            // Any name gets a new state here, while Unity gives null for a name that has no clip.
            get { if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState { name = name }; return s; }
        }
        public bool Play() { return clip != null && Play(clip.name); }
        /// <summary>
        /// Returns true and records the name even when no such clip exists, unlike Unity, which
        /// returns false for a clip it can't play; the mode is ignored.
        /// </summary>
        public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer) { playing = animation; return true; }
        /// <summary>
        /// Switches at once: fadeLength and mode are ignored, while Unity blends over fadeLength
        /// seconds.
        /// </summary>
        public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) { playing = animation; }
        public bool IsPlaying(string name) { return playing != null && playing == name; }
        public void Stop() { playing = null; }
    }
    public class Animator : Behaviour
    {
        Dictionary<string, int> ints = new Dictionary<string, int>();
        public void SetInteger(string name, int value) { ints[name] = value; }
        public int GetInteger(string name) { return ints.TryGetValue(name, out var v) ? v : 0; }
    }
}
