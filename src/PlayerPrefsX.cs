/*
 * Stores booleans in PlayerPrefs as the integers 1 or 0 and reads back true only for a stored 1.
 */
using UnityEngine;

public class PlayerPrefsX {
	
	public static bool setInitialState = false;
	
	public static void SetBool(string name, bool booleanValue) {
		PlayerPrefs.SetInt(name, booleanValue ? 1 : 0);
	}
	
	public static bool GetBool(string name) {
		return PlayerPrefs.GetInt(name) == 1 ? true : false;
	}
	
	// Return default if not found
	public static bool GetBool(string name, bool defaultValue) {
		// HasKey tells a missing key, which the plain GetBool reports as false, apart from a
		// stored 0.
		if (PlayerPrefs.HasKey(name)) {
			return GetBool(name);
		}
		return defaultValue;
	}
}
