// Stand-in for the OUYA controller plug-in (not the plug-in itself): the buttons read a state that
// the host sets.
using System.Collections.Generic;

public static class OuyaSDK {
  public enum KeyEnum { BUTTON_O, BUTTON_A, BUTTON_U }
}

public static class OuyaExampleCommon {
  public static int Player = 0;
  /// <summary>Set by the host: the buttons held, and those pressed this frame.</summary>
  public static readonly HashSet<OuyaSDK.KeyEnum> held = new HashSet<OuyaSDK.KeyEnum>();
  public static readonly HashSet<OuyaSDK.KeyEnum> pressed = new HashSet<OuyaSDK.KeyEnum>();

  public static bool GetButton(OuyaSDK.KeyEnum key, int player) { return held.Contains(key) || pressed.Contains(key); }
  public static bool GetButtonDown(OuyaSDK.KeyEnum key, int player) { return pressed.Contains(key); }
}
