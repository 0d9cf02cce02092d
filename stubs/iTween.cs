// Stand-in for the iTween plug-in: every tween ends at once. Its end value is applied, then,
// unless it loops, its oncomplete method is sent to oncompletetarget with oncompleteparams.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class iTween {
	public enum LoopType { loop, pingPong }
	public enum EaseType { linear, easeOutExpo, easeOutBack, easeInOutBack, easeInOutBounce, easeOutElastic }

	// Keys are read case-insensitively, as iTween does.
	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}
	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void MoveTo(GameObject target, Hashtable args) {
		target.transform.position = (Vector3)args["position"];
		Complete(target, args);
	}
	public static void MoveBy(GameObject target, Hashtable args) {
		target.transform.position += (Vector3)args["amount"];
		Complete(target, args);
	}
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
	public static void ScaleTo(GameObject target, Hashtable args) {
		target.transform.localScale = (Vector3)args["scale"];
		Complete(target, args);
	}
	/// <summary>
	/// ScaleFrom leaves the scale as it is and ShakePosition does not move the object, which is
	/// where iTween's own versions would end.
	/// </summary>
	public static void ScaleFrom(GameObject target, Hashtable args) { Complete(target, args); }
	public static void RotateTo(GameObject target, Vector3 rotation, float time) { RotateTo(target, Hash("rotation", rotation, "time", time)); }
	public static void RotateTo(GameObject target, Hashtable args) {
		target.transform.rotation = Quaternion.Euler((Vector3)args["rotation"]);
		Complete(target, args);
	}
	public static void ColorTo(GameObject target, Hashtable args) {
		target.GetComponent<Renderer>().material.color = (Color)args["color"];
		Complete(target, args);
	}
	// The alpha of the object's Graphic, else of its SpriteRenderer.
	public static void FadeTo(GameObject target, Hashtable args) {
		float alpha = Convert.ToSingle(args["alpha"]);
		Graphic graphic = target.GetComponent<Graphic>();
		SpriteRenderer sprite = target.GetComponent<SpriteRenderer>();
		if (graphic != null) {
			graphic.color = new Color(graphic.color.r, graphic.color.g, graphic.color.b, alpha);
		} else if (sprite != null) {
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, alpha);
		}
		Complete(target, args);
	}
	public static void ValueTo(GameObject target, Hashtable args) {
		((GameObject)args["onupdatetarget"] ?? target).SendMessage((string)args["onupdate"], args["to"]);
		Complete(target, args);
	}
	public static void ShakePosition(GameObject target, Hashtable args) { Complete(target, args); }
	// Nothing is left running to stop.
	public static void Stop(GameObject target) {}

	static void Complete(GameObject target, Hashtable args) {
		if (args.ContainsKey("loopType") || !args.ContainsKey("onComplete")) return;
		((GameObject)args["onCompleteTarget"] ?? target).SendMessage((string)args["onComplete"], args["onCompleteParams"]);
	}
}
