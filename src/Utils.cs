using UnityEngine;

public class Utils {

	/// <summary>
	/// Scales a length given for a 1280 pixel wide screen to the width of this one.
	/// </summary>
	public static float getX(float x) {
		return x * Screen.width / 1280f;
	}
}
