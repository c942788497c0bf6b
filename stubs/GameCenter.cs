// Stand-in for the Game Center plug-in (not the plug-in itself): there is no network here, so what
// is sent or reported is kept and printed, and the host hands in a peer's bytes with dispatch.
using System;
using System.Collections.Generic;

public class CEvent {
  public readonly object data;
  public CEvent(object data) { this.data = data; }
}

public class GameCenterDataPackage {
  public byte[] buffer;
}

public class GameCenterMultiplayer {
  public static GameCenterMultiplayer instance = new GameCenterMultiplayer();
  readonly List<KeyValuePair<string, Action<CEvent>>> listeners = new List<KeyValuePair<string, Action<CEvent>>>();
  public readonly List<byte[]> sent = new List<byte[]>();
  public bool connected = true;

  public void addEventListener(string eventName, Action<CEvent> handler) {
    listeners.Add(new KeyValuePair<string, Action<CEvent>>(eventName, handler));
  }

  /// <summary>Raises the event for its listeners, as when a peer's data arrives.</summary>
  public void dispatch(string eventName, object data) {
    foreach (var l in listeners.ToArray()) {
      if (l.Key == eventName) l.Value(new CEvent(data));
    }
  }

  public void SendDataToAll(byte[] data, int sendMode) {
    sent.Add(data);
    Console.WriteLine("Game Center: sent " + BitConverter.ToString(data) + " to all peers");
  }

  public void disconnect() {
    connected = false;
    Console.WriteLine("Game Center: disconnected");
  }
}

public static class GameCenterManager {
  public static readonly List<KeyValuePair<string, long>> scores = new List<KeyValuePair<string, long>>();
  public static readonly List<KeyValuePair<string, float>> achievements = new List<KeyValuePair<string, float>>();

  public static void reportScore(long score, string leaderboardId) {
    scores.Add(new KeyValuePair<string, long>(leaderboardId, score));
    Console.WriteLine("Game Center: score " + score + " on " + leaderboardId);
  }

  public static void reportAchievement(string achievementId, float percent) {
    achievements.Add(new KeyValuePair<string, float>(achievementId, percent));
    Console.WriteLine("Game Center: achievement " + achievementId + " at " + percent.ToString("0.#") + "%");
  }
}
