// Stand-in for Unity's renderers, audio, camera, assets, PlayerPrefs and Debug (not the engine
// itself): nothing is rendered or heard; audio prints what it would play.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

  public class Renderer : Behaviour {
    public Material material = new Material();
    public string sortingLayerName = "Default";

    internal override void Cloned() { material = new Material { color = material.color, mainTextureOffset = material.mainTextureOffset }; }
  }

  public class SpriteRenderer : Renderer {
    public Sprite sprite;
  }

  public class Material {
    public Color color = Color.white;
    public Vector2 mainTextureOffset;
  }

  public class ParticleSystem : Component {
    public bool enableEmission = true;
  }

  public class TextMesh : Component {
    public string text = "";
  }

  public class AudioSource : Behaviour {
    public AudioClip clip;
    public bool loop;
    public float pitch = 1f;
    public float volume = 1f;
    public bool isPlaying { get; private set; }

    public void Play() { isPlaying = true; Say("plays " + clip + (pitch == 1f ? "" : " at pitch " + pitch.ToString("0.00"))); }
    public void Pause() { isPlaying = false; Say("pauses"); }
    public void Stop() { isPlaying = false; Say("stops"); }
    public void PlayOneShot(AudioClip oneShot) { Say("plays " + oneShot + " once"); }

    void Say(string what) { Console.WriteLine("audio: " + name + " " + what); }
  }

  /// <summary>Orthographic: orthographicSize is half the screen's height in world units.</summary>
  public class Camera : Behaviour {
    public float orthographicSize = 5f;

    public static Camera main {
      // The enabled flag is ignored here, unlike Unity, where Camera.main is the first enabled
      // camera tagged MainCamera.
      get { return Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); }
    }

    public Vector3 ScreenToWorldPoint(Vector3 p) {
      float unit = 2f * orthographicSize / Screen.height;
      Vector3 c = transform.position;
      return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
    }
  }

  public class Texture : Object { }
  public class Texture2D : Texture { }
  public class Font : Object { }
  public class Sprite : Object { }
  public class AudioClip : Object { }

  /// <summary>Kept in memory for the run.</summary>
  public static class PlayerPrefs {
    static readonly Dictionary<string, object> values = new Dictionary<string, object>();

    public static bool HasKey(string key) { return values.ContainsKey(key); }
    public static void SetInt(string key, int value) { values[key] = value; }
    public static void SetFloat(string key, float value) { values[key] = value; }
    public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
  }

  public static class Debug {
    public static void Log(object message) { Console.WriteLine(message); }
    public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
  }
}
