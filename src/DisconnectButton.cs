/*
 * Draws a button that disconnects the multiplayer session.
 */
using UnityEngine;

public class DisconnectButton : MonoBehaviour {

    private float w;
    private float h;
    private Rect r;

    // Use this for initialization
    void Start () {
        w = Screen.width * 0.2f;
        h = Screen.height * 0.1f;

        // Size is set once in Start: on a 1000x500 screen the button is 200x50 at (20, 5).
        r.x = w * 0.1f;
        r.y = h * 0.1f;
        r.width = w;
        r.height = h;
    }

    void OnGUI() {
        if (GUI.Button(r, "Disonnect")) {
            GameCenterMultiplayer.instance.disconnect();
        }
    }
}
