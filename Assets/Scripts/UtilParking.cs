using UnityEngine;

/// <summary>
/// Util parking.
/// </summary>
public static class UtilParking
{
	/// <summary>
	/// Sets the alpha.
	/// </summary>
	/// <param name="gameObj">Game object.</param>
	/// <param name="alphaValue">Alpha value.</param>
	public static void SetAlpha(GameObject gameObj, float alphaValue) {
		// Renderer.material yields a per-object material instance, so only this object's alpha
		// changes.
		Material materialObj = gameObj.GetComponent<Renderer>().material;
		Color colorObj = materialObj.color;
		colorObj.a = alphaValue;
		materialObj.color = colorObj;
	}

	/// <summary>
	/// Normalizes the angle deg.
	/// </summary>
	/// <returns>The angle deg.</returns>
	/// <param name="value">Value.</param>
	public static float NormalizeAngleDeg( float value ) {
		// Atan2 of sin and cos wraps any angle into -180 to 180; for example 270 becomes -90.
		value = value * (Mathf.PI / 180);
		return Mathf.Atan2( Mathf.Sin(value), Mathf.Cos(value) ) * (180 / Mathf.PI);
	}

	/// <summary>
	/// Shorts the angle dif deg.
	/// </summary>
	/// <returns>The angle dif deg.</returns>
	/// <param name="val1">Val1.</param>
	/// <param name="val2">Val2.</param>
	public static float ShortAngleDifDeg ( float val1, float val2 ) {
		// Signed shortest turn from val2 to val1; for example 10 and 350 give 20, not -340.
		return NormalizeAngleDeg(val1 - val2);
	}

	/// <summary>
	/// Formats to time pattern.
	/// </summary>
	/// <returns>The seconds.</returns>
	/// <param name="time">Time.</param>
	public static string FormatSeconds ( float time ) {
		// Output is minutes:seconds:hundredths, so 75.5 gives "01:15:50"; negative times give
		// negative fields.
		return string.Format("{0:D2}:{1:D2}:{2:D2}", (int)time / 60, (int)time % 60, (int)(time * 100) % 100);
	}

	/// <summary>
	/// Opens the URL.
	/// </summary>
	/// <param name="url">URL.</param>
	public static void OpenURL( string url ) {
		Debug.Log("Open Url: " + url);
		if ( Application.isWebPlayer ) {
			// Backslashes are escaped before quotes so the escaping added for quotes is not
			// doubled, which keeps the URL inside the JavaScript string.
			string safeUrl = url == null ? null : url.Replace("\\", "\\\\").Replace("'", "\\'");
			Application.ExternalEval("window.location='"+safeUrl+"';");
		} else {
			Application.OpenURL(url);
		}
	}
}
