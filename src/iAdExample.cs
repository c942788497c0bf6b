/*
 * Demo GUI for banner ads: four buttons create a banner at the top or bottom edge, or show or hide
 * it, and the banner controller's events are logged.
 */
using UnityEngine;

public class iAdExample : MonoBehaviour {	
	
	// Use this for initialization
	void Awake () {
		iAdBannerController.instance.addEventListener("fail_to_receive_ad", OnFail);
		iAdBannerController.instance.addEventListener("ad_loaded", OnLoaded);
		iAdBannerController.instance.addEventListener("ad_view_loaded", OnViewLoaded);
		iAdBannerController.instance.addEventListener("ad_view_finished", OnFinished);
	}
	
	void OnGUI()
	{

		if (GUI.Button(new Rect(650,10,150,50), "Show iAd Banner Top"))
		{	
			// The top banner spans the full width with a height of 10% of the screen, rounded up.
			iAdBannerController.instance.initAndShowBanner(0, 0, Screen.width, Mathf.CeilToInt(Screen.height*0.1f));
		}
		
		if (GUI.Button(new Rect(650,70,150,50), "Show iAd Banner Bottom"))
		{
			// Height rounds up: on a 640-pixel screen 39.68 becomes 40, which places the banner at
			// y 600 so it meets the bottom edge.
			int height = Mathf.CeilToInt(Screen.height*0.062f);
			iAdBannerController.instance.initAndShowBanner(0, Screen.height - height, Screen.width, height);
		}

		if (GUI.Button(new Rect(650,130,150,50), "Show iAd Banner"))
		{	
			iAdBannerController.instance.showBanner();
		}
		
		if(GUI.Button(new Rect(650,190,150,50), "Hide iAd Banner"))
		{	
			iAdBannerController.instance.hideBanner();
		}

	}
	
	void OnFail()
	{
		Debug.Log("Error loading");
	}
	
	void OnLoaded()
	{
		Debug.Log("Ad loaded");
	}
	
	void OnViewLoaded()
	{
		Debug.Log("Ad will load");
	}
	
	void OnFinished()
	{
		Debug.Log("Ad did finish");
	}
}
