/*
 * Plays Level1 and other story levels through typed commands, moving the hero with "move" to reach
 * triggers and checking flight, death, respawn, pause, HUD, achievements and level changes. Where
 * a rule depends on time, the tests wait set frame counts at 60 a second, such as the half-second
 * gap after a respawn or a pause.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StoryTests : GameTest {
  [Fact]
  public void HoldingLiftsLettingGoFallsSpeedGrowsAndFly100IsEarned() {
    Start("Level1");
    Run("frames 40");
    float speed = player.vel;
    Run("hold", "frames 20");
    // Holding for 20 frames must give upward velocity and a nose-up angle; releasing must reverse
    // both.
    Assert.True(player.rigidbody2D.velocity.y > 0 && player.transform.eulerAngles.z > 0);
    Run("release", "frames 40");
    Assert.True(player.rigidbody2D.velocity.y < 0 && player.transform.eulerAngles.z < 0);
    Assert.True(player.vel > speed);
    // Moving the start time back 100 seconds makes the next frames see a 100-second flight, which
    // must earn Fly100 exactly once at 100 percent.
    player.timeStarted = Time.time - 100;
    Run("frames 1", "frames 1");
    Assert.Single(GameCenterManager.achievements, a => a.Key == "Fly100" && a.Value == 100f);
  }

  [Fact]
  public void CrashShowsADeathLineWithTheDistanceAndRetryRespawnsAtTheStart() {
    Start("Level1");
    // With no input the hero crashes within five seconds, and exactly one label, the death line
    // with its distance, is drawn.
    Seconds(5);
    Assert.False(player.alive);
    string line = GUI.drawn.Single(d => d.StartsWith("label"));
    Assert.Matches("after \\d+m|After \\d+m|for \\d+m", line);
    Run("click 512 384");
    Assert.True(player.alive);
    Assert.Equal(player.startPos, player.transform.position);
    // Retry must also put the crate back at (20, 6, 0).
    Assert.Equal(new Vector3(20, 6, 0), Find("Crate").transform.position);
  }

  [Fact]
  public void DeathWaitsHalfASecondAfterARespawnAndSparesTheInvincible() {
    Start("Level1");
    // One frame after the scene starts is still inside the half second after a spawn, so the
    // deadly spot doesn't kill yet.
    Run("move Player 12 -5", "frames 1");
    Assert.True(player.alive);
    // After 30 frames, half a second at 60 a second, the same spot kills.
    Run("move Player 0 0", "frames 30", "move Player 12 -5", "frames 1");
    Assert.False(player.alive);
    player.Respawn();
    player.invincible = true;
    // Past the half-second wait, invincibility alone must keep the hero alive.
    Run("frames 31", "move Player 0 0", "frames 1", "move Player 12 -5", "frames 1");
    Assert.True(player.alive);
  }

  [Fact]
  public void ACheckpointBecomesTheRespawnPointAndAClonesGoesToItsRealPlayer() {
    Start("Level1");
    // Touching the checkpoint at (16, 0), then waiting 30 frames and dying, makes the respawn land
    // on the checkpoint.
    Run("move Player 16 0", "frames 1", "frames 30", "move Player 12 -5", "frames 1");
    player.Respawn();
    Assert.Equal(new Vector3(16, 0, 0), player.transform.position);
    Player clone = new GameObject("Clone").AddComponent<Player>();
    clone.isClone = true;
    clone.realPlayer = player;
    // A clone passes its checkpoint on to realPlayer, so the real hero respawns at the rock.
    clone.SetCheckpoint(Find("Rock").AddComponent<CheckpointTrigger>());
    player.Respawn();
    Assert.Equal(Find("Rock").transform.position, player.transform.position);
  }

  [Fact]
  public void PauseButtonPausesWithAHalfSecondGapResumesQuitsAndTheBackgroundPausesAfterTwoSeconds() {
    Start("Level1");
    AudioSource music = Find("Music").audio;
    Run("background");
    // Going to the background right at the start must not pause the game; only after two seconds
    // of play does it pause.
    Assert.Equal(1f, Time.timeScale);
    Seconds(2);
    Run("click 1020 760");
    Assert.True(Time.timeScale == 0 && !music.isPlaying && Drawn("\"Resume\""));
    Run("click 1020 760");
    // A second click within half a second of pausing is ignored.
    Assert.Equal(0f, Time.timeScale);
    Run("frames 30", "click 1020 760");
    Assert.True(Time.timeScale == 1 && music.isPlaying);
    Run("background");
    Assert.Equal(0f, Time.timeScale);
    // The centre button resumes the game, and the top button quits to Home with time scale back at
    // 1.
    Run("click 512 576");
    Assert.Equal(1f, Time.timeScale);
    Run("background", "click 512 194");
    Assert.Equal("Home", Application.loadedLevelName);
    Assert.Equal(1f, Time.timeScale);
  }

  [Fact]
  public void OuyaButtonsFlyPauseAndQuitAndTheHintAndPauseButtonFollowTheController() {
    Start("Level1", "ouya");
    // On ouya the hint names the O button and no "ll" pause button is drawn.
    Assert.True(Drawn("Press and hold o") && !Drawn("\"ll\""));
    Run("button O");
    Assert.True(player.rigidbody2D.velocity.y > 0);
    Run("button A");
    Assert.Equal(0f, Time.timeScale);
    Run("frames 30", "button U");
    Assert.Equal("Home", Application.loadedLevelName);
  }

  [Fact]
  public void HudShowsCloudsPauseButtonAndTheStartHintForFiveSeconds() {
    PlayerPrefs.SetInt("clouds", 7);
    Start("Level1");
    // The cloud count stored before the start shows as "x7" next to the pause button and the hint.
    Assert.True(Drawn("label \"x7\"") && Drawn("\"ll\"") && Drawn("Tap and hold"));
    Run("move Player 0 3");
    Seconds(5);
    // After five seconds the start hint must be gone.
    Assert.False(Drawn("Tap and hold"));
  }

  [Fact]
  public void CloudsAreCountedAndReportedOnTheAchievementForTheirRange() {
    Start("Level1");
    // Each CollectCloud adds one, so 998 becomes 999 and the last value, 5000, becomes 5001.
    foreach (int before in new[] { 998, 2999, 4999, 5000 }) {
      PlayerPrefs.SetInt("clouds", before);
      player.CollectCloud();
    }
    Assert.Equal(5001, PlayerPrefs.GetInt("clouds"));
    // The first collection reports 999 of 1000 as 99.9 percent. The four collections must give
    // exactly these three entries, in this order.
    Assert.Equal(new[] { "Cloud1000 99.9", "Cloud3000 100", "Cloud5000 100" },
      GameCenterManager.achievements.Select(a => a.Key + " " + a.Value.ToString("0.#")));
  }

  [Fact]
  public void LevelEndFadesOutProtectsTheHeroAndLoadsTheNextLevelAfterFiveSeconds() {
    Start("Level1");
    Assert.True(PlayerPrefs.HasKey("LastTimeStartedStory"));
    // Reaching x 60 ends the level; 60 frames later the hero must be invincible and the fade fully
    // drawn.
    Run("move Player 60 0", "frames 1", "frames 60");
    Assert.True(player.invincible && Drawn("camera fade, alpha 1.00"));
    Seconds(4.1f);
    // About five seconds after the level end, Level2 is loaded, or DemoEnd when the game runs with
    // the demo argument.
    Assert.Equal("Level2", Application.loadedLevelName);
    Start("Level1", "demo");
    Run("move Player 60 0");
    Seconds(5.1f);
    Assert.Equal("DemoEnd", Application.loadedLevelName);
  }

  [Fact]
  public void HighestLevelPlayedOnlyGrowsAndLevelOneStartsANewGame() {
    PlayerPrefs.SetInt("HighestLevelPlayed", 7);
    Start("Level2");
    // Starting Level2 after reaching level 7 must not lower the stored highest level.
    Assert.Equal(7, PlayerPrefs.GetInt("HighestLevelPlayed"));
    Start("Level12");
    Assert.Equal(12, PlayerPrefs.GetInt("HighestLevelPlayed"));
    AchievementManager.EarnAchievement("Fly100");
    AchievementManager.EarnAchievement("Fly100");
    // The harness clears the Game Center records, so a single report afterwards shows that
    // starting Level1 reset the earned set, letting Fly100 count again.
    Start("Level1");
    AchievementManager.EarnAchievement("Fly100");
    Assert.Single(GameCenterManager.achievements);
  }

  [Fact]
  public void CameraFollowsAboveBottomMovesParallaxTakesTheTriggerOffsetAndShakes() {
    Start("Level1");
    Seconds(1);
    Transform cam = Find("MainCamera").transform;
    // The camera follows in Update, before this frame's physics step moves the hero.
    Assert.Equal(player.transform.position.x, cam.position.x, 0.1);
    // The camera stays at y 0 rather than following the hero down.
    Assert.Equal(0f, cam.position.y);
    Assert.True(Find("Hills").transform.position.x > 0);
    Run("move Player 36 4", "frames 2");
    // Inside the trigger at (36, 4) the camera must sit 2 to the right of and 1 above the hero.
    Assert.Equal(player.transform.position.x + 2, cam.position.x, 0.1);
    Assert.Equal(player.transform.position.y + 1, cam.position.y, 0.1);
    Camera2D camera2D = Find("MainCamera").GetComponent<Camera2D>();
    camera2D.target = Find("Rock").transform;
    camera2D.Shake(1);
    Run("frames 1");
    // The frame after a shake of 1, the camera is pushed past its rest point; 1.1 seconds later it
    // settles exactly at (14, 1).
    Assert.True(cam.position.x > 14 && cam.position.y > 1);
    Seconds(1.1f);
    Assert.Equal(new Vector2(14, 1), (Vector2)cam.position);
  }

  [Fact]
  public void ParallaxPreviewMovesLayersInEditModeAndDeactivatePutsThemBack() {
    Start("Level1");
    Vector3 hero = player.transform.position;
    // In edit mode the helper's x drives the preview, and the hero must stay where it was.
    Run("edit", "send ParallaxHelper Activate", "move ParallaxHelper 5 0", "frames 1");
    Assert.Equal(hero, player.transform.position);
    float mountains = Find("Mountains").transform.position.x;
    // Hills must sit 0.2 times (5 minus the hero's x) to the right of the mountains; for a hero at
    // x 2 that is 0.6.
    Assert.Equal(mountains + 0.2f * (5 - hero.x), Find("Hills").transform.position.x, 0.001);
    Run("send ParallaxHelper Deactivate");
    Assert.Equal(mountains, Find("Hills").transform.position.x);
  }

  [Fact]
  public void HelpTextShowsForItsTime() {
    Start("Level1");
    Run("move Player 4 0", "frames 1", "frames 1");
    // The help text needs two frames after the hero reaches its trigger at x 4, and must be gone
    // three seconds later.
    Assert.True(Drawn("Hold to fly higher"));
    Seconds(3);
    Assert.False(Drawn("Hold to fly higher"));
  }

  [Fact]
  public void SlowPlayerTriggerCutsTheSpeedToOneOnce() {
    Start("Level1");
    Run("frames 60", "move Player 24 0", "frames 1");
    // Entering the trigger at x 24 sets the speed to exactly 1; entering it again after 30 frames
    // leaves the gained speed alone.
    Assert.Equal(1f, player.rigidbody2D.velocity.magnitude, 0.001);
    Run("move Player 20 0", "frames 30", "move Player 24 0", "frames 1");
    Assert.True(player.rigidbody2D.velocity.magnitude > 1.5f);
  }

  [Fact]
  public void SoundEffectTriggerPlaysOnce() {
    Start("Level1");
    AudioSource splash = Find("Splash").audio;
    Run("move Player 28 0", "frames 1");
    Assert.True(splash.isPlaying);
    splash.Stop();
    Run("move Player 20 0", "frames 1", "move Player 28 0", "frames 1");
    // The splash must not play on a second entry.
    Assert.False(splash.isPlaying);
  }

  [Fact]
  public void RotateTriggerRotatesAndTracksItsTargetOnceEnteredAndResetPutsItBack() {
    Start("Level1");
    RotateTrigger rotate = Find("RotateTrigger").GetComponent<RotateTrigger>();
    rotate.trackX = true;
    rotate.trackTarget = player.gameObject;
    Run("move Player 32 0", "frames 1", "frames 60");
    Transform windmill = Find("Windmill").transform;
    // After 61 frames inside, the windmill must be at 4 degrees and shifted by as much as the hero
    // moved past x 32.
    Assert.Equal(4f, windmill.eulerAngles.z, 0.1);
    Assert.Equal(40 + player.transform.position.x - 32, windmill.position.x, 0.1);
    Run("send RotateTrigger Reset");
    // Reset must put the windmill back at (40, 6, 0) with no rotation.
    Assert.Equal(new Vector3(40, 6, 0), windmill.position);
    Assert.Equal(0f, windmill.eulerAngles.z);
  }

  [Fact]
  public void FadeOutMusicTriggerFadesTheMusicOutOverSevenSeconds() {
    Start("Level1");
    AudioSource music = Find("Music").audio;
    Run("move Player 44 0", "frames 1");
    Seconds(3.5f);
    // The fade is linear over seven seconds, so half the volume remains at 3.5 seconds; after 7.1
    // seconds the music is silent and stopped.
    Assert.Equal(0.5f, music.volume, 0.02);
    Seconds(3.6f);
    Assert.True(music.volume == 0 && !music.isPlaying);
  }

  [Fact]
  public void ApproachPositionDropsItsObjectInFromTheOffset() {
    Start("Level1");
    Assert.Equal(new Vector3(8, 13, 0), Find("Sign").transform.position);
    Seconds(1);
    // The sign starts 10 units above its place and drops to (8, 3) within one second.
    Assert.Equal(new Vector3(8, 3, 0), Find("Sign").transform.position);
  }

  [Fact]
  public void RainScrollsItsTexture() {
    Start("Level1");
    // The rain texture offset equals the game time on both axes, one unit a second.
    Assert.Equal(new Vector2(Time.time, Time.time), Find("Rain").renderer.material.mainTextureOffset);
  }

  [Fact]
  public void SoundSamplerKeepsPlayingNotes() {
    Start("Level1");
    AudioSource notes = Find("SoundSampler").audio;
    Assert.True(notes.clip.name == "note" && notes.isPlaying && !notes.loop);
    notes.Stop();
    Seconds(0.7f);
    // The sampler starts another non-looping note within 0.7 seconds of being stopped.
    Assert.True(notes.isPlaying);
  }
}
