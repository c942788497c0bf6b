// The engine's part: loads the scene named on the command line with Application.LoadLevel, then
// reads typed commands, one a line, runs frames and prints what the game does.
//   dotnet run --project example -- SCENE [ios|ouya|demo]
using System;
using System.Linq;
using UnityEngine;

public static class Program {
  public static void Main(string[] args) {
    if (args.Length == 0) {
      Console.WriteLine("usage: dotnet run --project example -- SCENE [ios|ouya|demo]");
      return;
    }
    Start(args);
    string line;
    // Reading stops at the end of input or on "quit", whichever comes first.
    while ((line = Console.ReadLine()) != null && Command(line)) { }
  }

  public static void Start(string[] args) {
    // Set before LoadLevel, because Scenes.Hud copies ouya and demo onto DFApp while the scene is
    // built.
    Scenes.ouya = args.Contains("ouya");
    Scenes.demo = args.Contains("demo");
    Application.platform = args.Contains("ios") ? RuntimePlatform.IPhonePlayer : RuntimePlatform.LinuxPlayer;
    // Hooked up before LoadLevel so that the level it loads is built by Scenes.Build.
    Engine.BuildScene = Scenes.Build;
    Application.LoadLevel(args[0]);
  }

  /// <summary>Runs one typed command; false on quit.</summary>
  public static bool Command(string line) {
    string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    switch (w.Length == 0 ? "" : w[0]) {
      case "": break;
      case "frames":
        // "frames N" runs N frames. A missing or non-numeric count throws, and zero or a negative
        // count runs none.
        for (int i = int.Parse(w[1]); i > 0; i--) Engine.Frame();
        break;
      case "hold": Input.buttons.Add("Fire1"); break;
      case "release": Input.buttons.Remove("Fire1"); break;
      case "click":
        Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0f);
        // mouseDown is true for exactly one frame, so a click is seen once and not held.
        Input.mouseDown = true;
        Engine.Frame();
        Input.mouseDown = false;
        break;
      case "button":
        // The word after "button" gets the prefix BUTTON_ and must name a KeyEnum member, or
        // Enum.Parse throws. The press lasts one frame.
        OuyaExampleCommon.pressed.Add((OuyaSDK.KeyEnum)Enum.Parse(typeof(OuyaSDK.KeyEnum), "BUTTON_" + w[1]));
        Engine.Frame();
        OuyaExampleCommon.pressed.Clear();
        break;
      case "background": Engine.Broadcast("OnApplicationPause", true); break;
      case "peer":
        var package = new ObjectCreatePackage(float.Parse(w[1]), float.Parse(w[2]));
        GameCenterMultiplayer.instance.dispatch("data_recived", new GameCenterDataPackage { buffer = package.getBytes() });
        break;
      case "screen":
        foreach (string drawn in GUI.drawn) Console.WriteLine(drawn);
        break;
      case "objects":
        // Lists the objects in the scene in the order they were created. Prefabs made outside the
        // scene do not appear.
        foreach (GameObject g in UnityEngine.Object.FindObjectsOfType(typeof(GameObject))) Console.WriteLine(Describe(g));
        break;
      // The editor's part: a component's context-menu or inspector call, dragging an object, edit mode.
      case "send": Engine.Send(GameObject.Find(w[1]), w[2]); break;
      case "move": GameObject.Find(w[1]).transform.position = new Vector3(float.Parse(w[2]), float.Parse(w[3]), 0f); break;
      // Only "play" turns isPlaying back on. isEditor stays true after that.
      case "edit": Application.isEditor = true; Application.isPlaying = false; break;
      case "play": Application.isPlaying = true; break;
      case "quit": return false;
      default: Console.WriteLine("unknown command: " + w[0]); break;
    }
    return true;
  }

  static string Describe(GameObject g) {
    string s = g.name + " " + g.transform.position;
    if (g.transform.eulerAngles.z != 0f) s += " rotation " + g.transform.eulerAngles.z.ToString("0.0");
    if (g.rigidbody2D != null) s += " velocity " + g.rigidbody2D.velocity;
    if (g.GetComponent<TextMesh>() != null) s += " text \"" + g.GetComponent<TextMesh>().text + "\"";
    Renderer r = g.renderer;
    if (r != null && !r.enabled) s += " hidden";
    if (r != null && !r.material.color.Equals(Color.white)) s += " color " + r.material.color;
    if (r != null && r.material.mainTextureOffset.x != 0f) s += " texture offset " + r.material.mainTextureOffset;
    if (g.audio != null) s += " volume " + g.audio.volume.ToString("0.00");
    return s;
  }
}
