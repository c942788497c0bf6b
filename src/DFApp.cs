using UnityEngine;

/// <summary>
/// The build's flavour, on one object of the scene: isOuya and isDemo are set for that build.
/// </summary>
public class DFApp : MonoBehaviour {
  public bool isOuya = false;
  public bool isDemo = false;

  public bool isIOS {
    get { return Application.platform == RuntimePlatform.IPhonePlayer; }
  }
}
