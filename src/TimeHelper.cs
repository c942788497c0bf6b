/*
 * Returns whole seconds elapsed since the Unix epoch, measured in UTC.
 */
using UnityEngine;

public class TimeHelper {
	public static long EpochTime () {
		System.DateTime now = System.DateTime.UtcNow;
		System.DateTime origin = new System.DateTime (1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
		return System.Convert.ToInt64((now - origin).TotalSeconds);
	}
}
