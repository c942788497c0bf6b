/*
 * Forwards text to a native shareText function linked into the iOS binary.
 */
using UnityEngine;

public class iOSHook : Object {
	[System.Runtime.InteropServices.DllImport ("__Internal")]
	private static extern void shareText (string txt);
	
	public static void ShareText (string text) {
		shareText (text);
	}
}
