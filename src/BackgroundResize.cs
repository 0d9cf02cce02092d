using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

public class BackgroundResize : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		RectTransform rect = this.GetComponent<RectTransform>();
		Bounds bounds = Utilities.OrthographicBounds();
		// The larger ratio wins, so the background covers the whole view and one axis may
		// overflow.
		transform.localScale = Vector3.one * Mathf.Max(bounds.size.x / rect.rect.size.x, bounds.size.y / rect.rect.size.y);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
