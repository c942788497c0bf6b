// Stand-in for Unity's immediate-mode GUI, input and screen (not the engine itself): GUI records
// what is drawn in the frame for the host to print, and Button answers the frame's click.
// Input and Screen hold a state that the host sets.
using System.Collections.Generic;

namespace UnityEngine {

  public static class GUI {
    static readonly GUISkin defaultSkin = new GUISkin();
    static GUISkin current = defaultSkin;
    /// <summary>What OnGUI drew in the last frame, one line each.</summary>
    public static readonly List<string> drawn = new List<string>();

    /// <summary>Setting null gives the default skin.</summary>
    public static GUISkin skin { get { return current; } set { current = value ?? defaultSkin; } }

    /// <summary>True when the frame's click lies in the rect.</summary>
    public static bool Button(Rect position, string text) {
      Draw("button", position, text);
      Vector2 click = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
      return Input.GetMouseButtonDown(0) && position.Contains(click);
    }

    public static void Label(Rect position, string text) { Draw("label", position, text); }
    public static void Box(Rect position, string text) { Draw("box", position, text); }
    public static void DrawTexture(Rect position, Texture image) { Draw("texture", position, image == null ? null : image.name); }

    static void Draw(string kind, Rect position, string text) {
      drawn.Add(kind + " \"" + text + "\" " + position);
    }
  }

  public class GUISkin : Object {
    public GUIStyle button = new GUIStyle(), label = new GUIStyle(), box = new GUIStyle();
  }

  public class GUIStyle {
    public int fontSize;
    public TextAnchor alignment;
    public GUIStyleState normal = new GUIStyleState();
  }

  public class GUIStyleState {
    public Texture2D background;
  }

  public enum TextAnchor { UpperLeft, MiddleLeft, MiddleCenter, LowerLeft, LowerCenter }

  public static class Input {
    /// <summary>Set by the host: the buttons held, this frame's left click, the pointer and the touches.</summary>
    public static readonly HashSet<string> buttons = new HashSet<string>();
    public static bool mouseDown;
    public static Vector3 mousePosition;
    public static Touch[] touches = new Touch[0];

    public static int touchCount { get { return touches.Length; } }
    public static bool GetButton(string name) { return buttons.Contains(name); }
    public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
  }

  public struct Touch {
    public Vector2 position;
  }

  public static class Screen {
    public static int width = 1024;
    public static int height = 768;
  }
}
