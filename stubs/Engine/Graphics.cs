// Stand-in of the Unity engine (UnityEngine, UnityEngine.UI): cameras, GUITexture, immediate-mode GUI,
// UI components, audio, animation, line renderer and materials. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Material : Object { public Color color = Color.white; }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        /// <summary>Orthographic: pixels to world by orthographicSize, along the camera's forward.</summary>
        public Ray ScreenPointToRay(Vector3 p)
        {
            float half = Screen.height / 2f;
            float sx = (p.x - Screen.width / 2f) / half, sy = (p.y - half) / half;
            // This always casts an orthographic ray from the pixel's point along forward. Unity
            // casts a ray through the camera's position when the camera is perspective, which is
            // its default.
            return new Ray(transform.position + transform.right * sx * orthographicSize + transform.up * sy * orthographicSize, transform.forward);
        }
    }

    public class GUITexture : Behaviour
    {
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;
        public Texture texture;

        /// <summary>Inside pixelInset moved by the object's position times the screen size.</summary>
        public bool HitTest(Vector3 screenPosition, Camera camera = null)
        {
            Rect r = pixelInset;
            Vector3 p = transform.position;
            return new Rect(r.x + p.x * Screen.width, r.y + p.y * Screen.height, r.width, r.height).Contains(screenPosition);
        }
    }

    public class GUIStyle { }

    public enum EventType { Repaint }
    public class Event
    {
        public EventType type = EventType.Repaint;
        public static Event current { get; internal set; } = new Event();
    }

    public static class GUIUtility
    {
        public static int hotControl;
    }

    /// <summary>Immediate-mode buttons against the mouse; GUI rects count y from the top of the screen.</summary>
    public static class GUI
    {
        public static Color color = Color.white;
        internal static void BeginFrame() { Event.current = new Event(); }

        static bool Inside(Rect r)
        {
            Vector3 m = Input.mousePosition;
            return r.Contains(new Vector2(m.x, Screen.height - m.y));
        }
        /// <summary>
        /// The style argument is ignored, and the button fires on the frame the mouse is pressed,
        /// whereas Unity's GUI.Button reports a click when the mouse is released over it.
        /// </summary>
        public static bool Button(Rect r, Texture image) => Input.GetMouseButtonDown(0) && Inside(r);
        public static bool Button(Rect r, Texture image, GUIStyle style) => Button(r, image);
        public static bool RepeatButton(Rect r, Texture image) => Input.GetMouseButton(0) && Inside(r);
        public static bool RepeatButton(Rect r, Texture image, GUIStyle style) => RepeatButton(r, image);
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }

        /// <summary>A clip named after its file, its length read from the WAV header.</summary>
        internal static AudioClip FromWav(string file)
        {
            byte[] b = File.ReadAllBytes(file);
            float length = 0;
            int byteRate = 0;
            for (int i = 12; i + 8 <= b.Length;)
            {
                string id = System.Text.Encoding.ASCII.GetString(b, i, 4);
                int size = BitConverter.ToInt32(b, i + 4);
                if (id == "fmt ") byteRate = BitConverter.ToInt32(b, i + 16);
                if (id == "data" && byteRate > 0) length = size / (float)byteRate;
                i += 8 + size + (size & 1);
            }
            return new AudioClip { name = Path.GetFileNameWithoutExtension(file), length = length };
        }
    }

    /// <summary>Plays silently: isPlaying lasts the clip's length of unscaled time unless it loops.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        bool playing;
        float startedAt;
        public bool isPlaying => playing && clip != null && (loop || Time.realtimeSinceStartup - startedAt < clip.length);
        public void Play() { playing = true; startedAt = Time.realtimeSinceStartup; }
        public void Stop() => playing = false;
        public void Pause() => playing = false;
        /// <summary>
        /// The clip is never played and no object is created; Unity spawns a temporary object that
        /// plays it.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public class Animation : Behaviour
    {
        string playing;
        /// <summary>
        /// This always reports true, while Unity returns false when there is no clip to play.
        /// </summary>
        public bool Play() { playing = ""; return true; }
        public bool Play(string name) { playing = name; return true; }
        public bool IsPlaying(string name) => playing == name;
        public bool isPlaying => playing != null;
        public void Stop() => playing = null;
    }

    public class LineRenderer : Behaviour
    {
        /// <summary>
        /// The line always has exactly two points and has no positionCount.
        /// </summary>
        Vector3[] points = new Vector3[2];
        public void SetPosition(int i, Vector3 p) => points[i] = p;
        public Vector3 GetPosition(int i) => points[i];
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }
    public class Text : Graphic
    {
        public string text = "";
        public Text() { color = new Color(50 / 255f, 50 / 255f, 50 / 255f, 1); }
    }
    public class Image : Graphic
    {
        public float fillAmount = 1;
    }
    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }
    public class Button : Selectable { }
    public class Scrollbar : Selectable
    {
        public float value;
    }
}
