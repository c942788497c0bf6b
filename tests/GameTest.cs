/*
 * Runs the example game inside the test process by passing typed commands to Program and then
 * reading its static state. Start resets the statics that tests change (time scale, input, Game
 * Center records) before each scene loads. Tests run one at a time because every test shares those
 * statics and Console.Out.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene as the example does and drives it with the example's typed commands.</summary>
public abstract class GameTest {
  /// <summary>
  /// The first Player found in the scene, looked up again on each read so it follows respawns and
  /// reloads.
  /// </summary>
  protected static Player player { get { return (Player)UnityEngine.Object.FindObjectOfType(typeof(Player)); } }

  protected static void Start(params string[] args) {
    Time.timeScale = 1f;
    Input.buttons.Clear();
    Application.isPlaying = true;
    GameCenterMultiplayer.instance = new GameCenterMultiplayer();
    GameCenterManager.scores.Clear();
    GameCenterManager.achievements.Clear();
    Program.Start(args);
    // Runs one frame so every test starts after the scene's first update.
    Run("frames 1");
  }

  protected static void Run(params string[] commands) {
    foreach (string c in commands) Program.Command(c);
  }

  /// <summary>
  /// Assumes 60 frames a second and truncates, so Seconds(2) runs 120 frames.
  /// </summary>
  protected static void Seconds(float s) { Run("frames " + (int)(s * 60)); }

  protected static GameObject Find(string name) { return GameObject.Find(name); }

  protected static bool Drawn(string text) { return GUI.drawn.Any(d => d.Contains(text)); }

  protected static string Output(params string[] commands) {
    TextWriter console = System.Console.Out;
    var captured = new StringWriter();
    System.Console.SetOut(captured);
    // The console is put back in finally, so a command that throws can't leave later tests writing
    // into this buffer.
    try { Run(commands); } finally { System.Console.SetOut(console); }
    return captured.ToString();
  }
}
