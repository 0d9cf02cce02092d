// Stand-in for Unity's UI package (UnityEngine.UI): the components that src/ calls, no renderer.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {

public class Graphic : MonoBehaviour {
	public Color color = Color.white;
}

public class Text : Graphic {
	public string text = "";
}

public class Image : Graphic {
	public Sprite sprite;
}

public class Canvas : Behaviour {}

/// <summary>
/// Nothing in this stub presses a button, so listeners run only through onClick.Invoke; Unity's
/// Button also invokes them on clicks.
/// </summary>
public class Button : MonoBehaviour {
	public ButtonClickedEvent onClick = new ButtonClickedEvent();
	// The Inspector's OnClick list: the scene adds its methods as listeners.
	public class ButtonClickedEvent {
		List<Action> listeners = new List<Action>();
		public void AddListener(Action call) { listeners.Add(call); }
		public void Invoke() { foreach (Action call in listeners.ToArray()) call(); }
	}
}

public struct UIVertex {
	public Vector3 position;
	public Color32 color;
}

public class VertexHelper {
	List<UIVertex> vertices;
	public VertexHelper(List<UIVertex> vertices) { this.vertices = vertices; }
	public int currentVertCount { get { return vertices.Count; } }
	public void GetUIVertexStream(List<UIVertex> stream) {
		stream.Clear();
		stream.AddRange(vertices);
	}
	public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = vertices[i]; }
	public void SetUIVertex(UIVertex vertex, int i) { vertices[i] = vertex; }
}

public abstract class BaseMeshEffect : MonoBehaviour {
	public bool IsActive() { return enabled && gameObject.activeInHierarchy; }
	public abstract void ModifyMesh(VertexHelper helper);
}

}
