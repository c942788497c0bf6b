/*
 * Plays the Endless and Underwater scenes through typed commands. Each test then checks the
 * spawned objects, drawn labels, Game Center scores and player flags that those scenes leave
 * behind. SpawnedObject instances are counted across the whole scene to see what the game adds and
 * removes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ModeTests : GameTest {
  /// <summary>
  /// The exact local y expected for each placed object, by name; the test compares these with
  /// equality, not within a tolerance.
  /// </summary>
  static readonly Dictionary<string, float> offsets = new Dictionary<string, float> {
    { "TreeSmall", -1.315827f }, { "TreeBig", -0.9578f }, { "TallBuilding", -0.6663f }, { "SmallBuilding", -2.6244f },
    { "Pig", -3.043689f }, { "MediumBuilding", -2.2977f }, { "Spike", 3.667f }, { "Sign", 3.689248f },
    { "Vine", 3.4861f }, { "Worker", 3.6986f } };

  static List<SpawnedObject> Spawned() {
    return UnityEngine.Object.FindObjectsOfType(typeof(SpawnedObject)).Cast<SpawnedObject>().ToList();
  }

  [Fact]
  public void EndlessSpawnsAtOffsetsByNameClearsBehindAndOnRespawnAndReportsOncePerDeath() {
    Start("Endless");
    Run("move Player 0 2");
    Seconds(3.1f);
    // Requires a label made of digits and "m", such as label "42m".
    Assert.True(Drawn("label \"") && GUI.drawn.Any(d => System.Text.RegularExpressions.Regex.IsMatch(d, "label \"\\d+m\"")));
    Assert.NotNull(Find("Sky").GetComponent<SpriteRenderer>().sprite);
    List<SpawnedObject> spawned = Spawned();
    Assert.Contains(spawned, s => s.name == "Cloud(Clone)");
    Assert.Contains(spawned, s => s.name == "Star");
    List<SpawnedObject> placed = spawned.Where(s => offsets.ContainsKey(s.name)).ToList();
    Assert.Equal(2, placed.Count);
    Assert.All(placed, s => Assert.Equal(offsets[s.name], s.transform.localPosition.y));
    // Putting a placed object 25 units behind the hero must remove exactly that one object within
    // a single frame.
    placed[0].transform.position = player.transform.position - new Vector3(25, 0, 0);
    Run("frames 1");
    Assert.Equal(spawned.Count - 1, Spawned().Count);
    Run("move Player 0 -5", "frames 1");
    Seconds(5);
    // Five seconds at y -5 kill the hero, and the distance must be reported exactly once.
    Assert.Single(GameCenterManager.scores, s => s.Key == "EndlessDistance");
    Run("click 512 384");
    // Clicking the screen centre retries, and the retry must clear every spawned object.
    Assert.Empty(Spawned());
  }

  [Fact]
  public void UnderwaterPressingSwimsUpEachIceHitShowsTheNextLineAndTheThirdStartsAscension() {
    Start("Underwater");
    Run("hold", "frames 30");
    Assert.True(player.rigidbody2D.velocity.y > 0);
    TextMesh text = Find("underwaterTextMesh").GetComponent<TextMesh>();
    string[] lines = { "I have to break through the ice.", "One last try..." };
    foreach (string line in lines) {
      // The two touches five frames apart must move the text on by only one line, and the 20
      // frames afterwards leave room before the next hit.
      Run("move Player 0 3.3", "frames 1", "move Player 0 0", "frames 5", "move Player 0 3.3", "frames 1");
      Assert.Equal(line, text.text);
      Assert.False(player.ascension);
      Run("move Player 0 0", "frames 20");
    }
    Run("move Player 0 3.3", "frames 1", "frames 1");
    Assert.True(player.ascension && !Find("Ice").GetComponent<Collider2D>().enabled);
    // The third hit must break the ice into exactly ten shard clones.
    Assert.Equal(10, UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Count(g => g.name == "IceShard(Clone)"));
    Assert.True(player.ascensionGlow.renderer.enabled && player.heartBeatSound.clip.name == "ascension");
  }
}
