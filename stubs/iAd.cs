// Stand-in for the iAd banner plug-in (not the plug-in itself): it keeps the banner's rect and
// whether it shows; with no ad network here, each banner asked for raises "fail_to_receive_ad".
using System;
using System.Collections.Generic;
using UnityEngine;

public class iAdBannerController {
  public static iAdBannerController instance = new iAdBannerController();
  readonly List<KeyValuePair<string, Action>> listeners = new List<KeyValuePair<string, Action>>();
  public Rect banner;
  public bool visible;

  public void addEventListener(string eventName, Action handler) {
    listeners.Add(new KeyValuePair<string, Action>(eventName, handler));
  }

  public void initAndShowBanner(int x, int y, int width, int height) {
    banner = new Rect(x, y, width, height);
    showBanner();
  }

  public void showBanner() {
    visible = true;
    Console.WriteLine("iAd: banner shown at " + banner);
    foreach (var l in listeners.ToArray()) {
      if (l.Key == "fail_to_receive_ad") l.Value();
    }
  }

  public void hideBanner() {
    visible = false;
    Console.WriteLine("iAd: banner hidden");
  }
}
