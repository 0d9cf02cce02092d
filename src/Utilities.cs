using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Globalization;

public static class Utilities {

	/// <summary>
	/// The main camera's view in world units.
	/// </summary>
	public static Bounds OrthographicBounds() {
		Camera camera = Camera.main;
		float height = camera.orthographicSize * 2;
		return new Bounds(camera.transform.position, new Vector3(height * Screen.width / Screen.height, height, 0));
	}

	public static Color getColorFromRGBA(float r, float g, float b, float a) {
		return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
	}

	/// <summary>
	/// "#RRGGBB", opaque.
	/// </summary>
	public static Color hexToColor(string hex) {
		int rgb = int.Parse(hex.Substring(1), NumberStyles.HexNumber);
		return getColorFromRGBA((rgb >> 16) & 255, (rgb >> 8) & 255, rgb & 255, 255);
	}

	/// <summary>
	/// Counts the text up from one number to the other over the duration, ending on the last.
	/// </summary>
	public static IEnumerator CoroutineIncreasePoint(Text text, float duration, int from, int to) {
		for (float time = 0; time < duration; time += Time.deltaTime) {
			text.text = ((int)Mathf.Lerp(from, to, time / duration)).ToString();
			yield return null;
		}
		text.text = to.ToString();
	}

	public static IEnumerator CoroutineFadeOutText(Text text, float duration) {
		Color color = text.color;
		float alpha = color.a;
		for (float time = 0; time < duration; time += Time.deltaTime) {
			color.a = Mathf.Lerp(alpha, 0, time / duration);
			text.color = color;
			yield return null;
		}
		color.a = 0;
		text.color = color;
	}
}
