/*
 * Draws the whole in-level HUD each OnGUI pass: a cloud counter, an endless-mode distance, a pause
 * glyph, a start hint, a pause menu and a death screen. Pausing sets Time.timeScale to 0 and
 * pauses the music, and OnGUI reads the paused state back from timeScale. Touch, the mouse or the
 * Ouya A button drive the pause toggle. On death it picks one message, lays out Retry, an optional
 * Share and Quit, and reports the endless distance once per death. Distances come from the
 * player's start and death times at 40 units per second, rounded to 5.
 */
using UnityEngine;
using System.Collections;

public class GUIInstructions : MonoBehaviour {

  public GUISkin skin;
  public Texture cloudImage;
  Player player;
  string dieMessage;
  int frameCount;
  AudioSource musicAudioSource;
  public Font hudFont;
  float nextCanPause = 0.0f;

  bool scoreReported = false;

  DFApp dfApp;

  public bool endlessMode = false;

	void Start() {
    dieMessage = null;
    // Keeps the last non-clone Player found, and OnGUI dereferences it every frame, so the scene
    // needs one.
    var ps = FindObjectsOfType(typeof(Player)) as Player[];
    foreach (var p in ps) {
      if (!p.isClone) {
        this.player = p;
      }
    }
    var go = GameObject.Find("Music");
    if (go != null) {
      musicAudioSource = go.audio;
    }
    dfApp = FindObjectOfType(typeof(DFApp)) as DFApp;
	}

  void Pause() {
    Time.timeScale = 0.0f;
    if (musicAudioSource != null) musicAudioSource.Pause();
  }
  void Unpause() {
    Time.timeScale = 1.0f;
    if (musicAudioSource != null) {
      if (!musicAudioSource.isPlaying) {
        musicAudioSource.Play();
      }
    }
  }
  /// <summary>
  /// Resuming before Respawn restores timeScale 1, so the one-second WaitForSeconds in
  /// UnsetScoreReported actually elapses.
  /// </summary>
  void Retry() {
    Unpause();
    player.Respawn();
    StartCoroutine(UnsetScoreReported());
  }
  /// <summary>
  /// For one second after a retry the score stays marked as reported, so the death branch cannot
  /// report it again.
  /// </summary>
  IEnumerator UnsetScoreReported() {
    yield return new WaitForSeconds(1.0f);
    scoreReported = false;
    yield return null;
  }
  void QuitLevel() {
    iTween.Stop();
    Time.timeScale = 1.0f;
    Application.LoadLevel("Home");
  }
  /// <summary>
  /// Within the first two seconds of a level this callback does not pause.
  /// </summary>
  void OnApplicationPause() {
    if (Time.timeSinceLevelLoad > 2.0f) {
      Pause();
    }
  }

  void OnGUI() {
    // Example: 3.2 s gives 128, and 128/5 = 25.6 rounds to 26, so the HUD shows 130m.
    float secsSinceStart = Time.time - player.timeStarted;
    float distanceMoved = (secsSinceStart * 40);
    int distanceMeters = (int)(Mathf.Round(distanceMoved / 5.0f) * 5);

    float secsSinceStartAtDie = player.timeDied - player.timeStarted;
    float distanceMovedAtDie = (secsSinceStartAtDie * 40);
    int distanceMetersAtDie = (int)(Mathf.Round(distanceMovedAtDie / 5.0f) * 5);

    GUI.skin = skin;
    int boxSize = (int)(Screen.width / 10.0f);
    int pauseButtonBoundary = (int)(boxSize * 1.2f);
    int pauseButtonMargin = 5;

    Vector2 pos = Vector2.zero;
    bool mouseClick = false;
    // A touch always counts as a click at its position, while the mouse counts only on a
    // button-down frame.
    if (Input.touchCount > 0) {
      pos = Input.touches[0].position;
      mouseClick = true;
    } else {
      if (Input.GetMouseButtonDown(0)) {
        mouseClick = true;
      }
      pos = Input.mousePosition;
      if (OuyaExampleCommon.GetButtonDown(OuyaSDK.KeyEnum.BUTTON_A, OuyaExampleCommon.Player)) {
        mouseClick = true;
      }
    }

    bool paused = Time.timeScale == 0.0f;
    // Input coordinates start at the bottom-left, so this measures the distance to the top-right
    // corner, where the pause glyph sits.
    float dist = Mathf.Sqrt(Mathf.Pow(pos.x-Screen.width, 2) + Mathf.Pow(pos.y-Screen.height, 2));
    bool pauseAction = ((dist < pauseButtonBoundary) && mouseClick) || OuyaExampleCommon.GetButtonDown(OuyaSDK.KeyEnum.BUTTON_A, OuyaExampleCommon.Player);
    if (dfApp == null) {
      dfApp = FindObjectOfType(typeof(DFApp)) as DFApp;
    }
    // realtimeSinceStartup keeps running at timeScale 0, so this half-second debounce works while
    // paused too.
    if (pauseAction && nextCanPause < Time.realtimeSinceStartup) {
      nextCanPause = Time.realtimeSinceStartup + 0.5f;
      paused = !paused;
      if (paused) {
        Pause();
      } else {
        Unpause();
      }
    }
    if (paused) {
      bool quit = false;
      if (dfApp == null) {
        dfApp = FindObjectOfType(typeof(DFApp)) as DFApp;
      }

      string[] texts = new string[]{"Resume", "Retry", "Quit"};

      int numButons = texts.Length + 1; // +1 for space at the end
      // Screen.height and numButons are ints, so this divides as integers; with a height of 800 it
      // gives 100, spacing 100 and yStart 150, and the buttons sit at 150, 350 and 550.
      float boxHeight = Screen.height / (numButons*2);
      float spaceBetweenButtons = (Screen.height - boxHeight*numButons) / numButons;
      float boxWidth = Mathf.Min(boxHeight*5.18f, Screen.width - 20);
      float yStart = (Screen.height - (boxHeight*(numButons-1) + spaceBetweenButtons*(numButons-2))) / 2.0f;

      Rect r = new Rect((Screen.width - boxWidth) / 2.0f, yStart, boxWidth, boxHeight);

      GUI.skin.button.fontSize = Mathf.CeilToInt(0.07f * Screen.height);

      // Returning skips the rest of the HUD for this pass.
      if (GUI.Button(r, "Resume")) {
        Unpause();
        return;
      }
      r.y += spaceBetweenButtons + boxHeight;
      if (GUI.Button(r, "Retry")) {
        Retry();
      }
      r.y += spaceBetweenButtons + boxHeight;
      if (GUI.Button(r, "Quit")) {
        quit = true;
      }
      if (dfApp != null && dfApp.isOuya) {
        if (OuyaExampleCommon.GetButtonDown(OuyaSDK.KeyEnum.BUTTON_U, OuyaExampleCommon.Player)) {
          quit = true;
        }
      }
      if (quit) QuitLevel();
    }

          if (player.alive) {
      int numClouds = 0;
      // The count is read from PlayerPrefs on every pass and defaults to 0 when the key is
      // missing.
      if (PlayerPrefs.HasKey("clouds")) {
        numClouds = PlayerPrefs.GetInt("clouds");
      }
      float cloudSize = Screen.width / 150.0f;
      Rect cr = new Rect(cloudSize, cloudSize, cloudSize * 5.9f, cloudSize * 4.5f);
      GUI.DrawTexture(cr, cloudImage);


      Rect scoreRect = cr;
      scoreRect.x += 2 * cloudSize + cr.center.x;
      scoreRect.width = Screen.width/2.0f;
      scoreRect.height = cr.height * 1.1f;
      
      // Size and alignment are restored afterwards, because the skin is shared by every label
      // drawn later in this pass.
      int oldFontSize = GUI.skin.label.fontSize;
      GUI.skin.label.fontSize = Mathf.CeilToInt(0.035f * Screen.height);
      GUI.skin.label.alignment = TextAnchor.MiddleLeft;
      GUI.Label(scoreRect, "x" + numClouds);
      GUI.skin.label.fontSize = oldFontSize;
      GUI.skin.label.alignment = TextAnchor.LowerCenter;
    }

    if (endlessMode && player.alive) {
      GUI.skin.label.alignment = TextAnchor.LowerLeft;
      var mString = distanceMeters+"m";
      float labelHeight = 100.0f;
      GUI.Label(new Rect(50, Screen.height-labelHeight, Screen.width, labelHeight), mString);
      GUI.skin.label.alignment = TextAnchor.LowerCenter;
    }

    bool showPauseButton = dfApp == null || !dfApp.isOuya;
    if (showPauseButton) {
      Texture2D oldTexture = GUI.skin.button.normal.background;
      GUI.skin.button.normal.background = null;
      // The toggle itself comes from the corner-distance test above, and this draws the "ll" glyph
      // with a transparent background at that corner.
      GUI.Button(new Rect(Screen.width-boxSize-pauseButtonMargin, pauseButtonMargin, boxSize, boxSize), "ll");
      GUI.skin.button.normal.background = oldTexture;
    }

    // For the first five seconds only the hint shows, so a death in that window gets no death
    // screen.
    if (Time.timeSinceLevelLoad < 5.0f) {
      GUI.skin.label.fontSize = Mathf.CeilToInt(0.07f * Screen.height);
      if (dfApp == null) {
        dfApp = FindObjectOfType(typeof(DFApp)) as DFApp;
      }

      var startString = "Tap and hold";
      if (dfApp != null && dfApp.isOuya) {
        startString = "Press and hold o";
      }
      Rect labelRect = new Rect(Screen.width*0.3f/2, 0, Screen.width*0.7f, Screen.height*0.95f);
      if (dfApp != null && dfApp.isOuya) labelRect.height = Screen.height*0.7f;
      GUI.Label(labelRect,startString);
    } else if (!player.alive) {
      string cm = distanceMetersAtDie+"m";
      string[] messages = new string[]{
        "I vanished in to a puff of smoke, after "+cm,
          "After "+cm+", I woke up.",
          "I awoke for just a moment after "+cm+". Then drifted back to sleep.",
          "I dreamed for "+cm,
          "And for "+cm+", I could fly."
      };
      // Chosen once per death, so the text stays the same across frames until the player is alive
      // again.
      if (dieMessage == null) {
        dieMessage = messages[Random.Range(0, messages.Length)];
      }

      GUI.skin.label.fontSize = 30; 

      // Retry, Quit and the message slot make three, iOS adds Share, and the final +1 is the
      // trailing space, so the layout math above is reused.
      int numButons = 3; // +1 for space at the end
      if (dfApp != null && dfApp.isIOS) numButons = 4;
      numButons+=1;
      float boxHeight = Screen.height / (numButons*2);
      float spaceBetweenButtons = (Screen.height - boxHeight*numButons) / numButons;
      float boxWidth = Mathf.Min(boxHeight*5.18f, Screen.width - 20);
      float yStart = (Screen.height - (boxHeight*(numButons-1) + spaceBetweenButtons*(numButons-2))) / 2.0f;

      Rect r = new Rect((Screen.width - boxWidth)/2.0f, yStart, boxWidth, boxHeight);

      GUI.skin.button.fontSize = Mathf.CeilToInt(0.07f * Screen.height);
      GUI.skin.label.fontSize = Mathf.CeilToInt(0.06f * Screen.height);
      GUI.skin.box.normal.background = GUI.skin.button.normal.background;

      Rect labelRect = r;
      labelRect.width = Screen.width - (Screen.width * 0.2f);
      labelRect.x = Screen.width*0.1f;
      labelRect.height += 30;
      labelRect.y -= 30;
      GUI.skin.label.alignment = TextAnchor.MiddleCenter;
      Rect darkenRect = labelRect;
      // The box starts one screen width to the left and is three widths wide, so it darkens the
      // full width behind the message.
      darkenRect.x = -Screen.width; 
      darkenRect.width = Screen.width*3; 
      GUI.Box(darkenRect, "");
      GUI.Label(labelRect, dieMessage);
      GUI.skin.label.alignment = TextAnchor.LowerCenter;
      GUI.skin.box.normal.background = null;

      r.y+=spaceBetweenButtons + boxHeight;
      if (GUI.Button(r, "Retry")) {
        Retry();
      }
      r.y+=spaceBetweenButtons + boxHeight;

      // An EndlessGenerator under the player marks endless mode, which picks the share text and
      // enables score reporting.
      EndlessGenerator g = player.GetComponentInChildren<EndlessGenerator>();
      if (dfApp != null && dfApp.isIOS) {
        if (g == null) {
          if (GUI.Button(r, "Share")) {
            iOSHook.ShareText(dieMessage+" http://share.example/story");
          }
        } else if (GUI.Button(r, "Share")) {
          iOSHook.ShareText(dieMessage+" http://share.example/endless");
        }
        r.y+=spaceBetweenButtons + boxHeight;
      }
      if (GUI.Button(r, "Quit")) {
        QuitLevel();
      }
      // The scoreReported flag limits this to one report per death until Retry clears it.
      if (g != null && !scoreReported) {
        scoreReported = true;
        GameCenterManager.reportScore(distanceMetersAtDie, "EndlessDistance");
      }
    } else {
      // Clearing this while alive lets the next death pick a new message.
      dieMessage = null;
    }
  }
}
