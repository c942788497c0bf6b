using System.Collections.Generic;

/// <summary>
/// Reports achievement progress to Game Center in percent. An achievement earned whole is reported
/// once a game; StartNewGame begins a new game.
/// </summary>
public static class AchievementManager {
  static HashSet<string> earnedThisGame = new HashSet<string>();

  public static void StartNewGame() {
    earnedThisGame.Clear();
  }

  public static void EarnAchievement(string id) {
    if (earnedThisGame.Add(id)) {
      GameCenterManager.reportAchievement(id, 100.0f);
    }
  }

  public static void EarnPartialAchievement(string id, int count, int total) {
    if (count >= total) {
      EarnAchievement(id);
    } else {
      GameCenterManager.reportAchievement(id, 100.0f * count / total);
    }
  }
}
