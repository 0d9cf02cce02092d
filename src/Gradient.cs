/*
 * A UI mesh effect that colours each vertex by its height, blending from bottomColor at the lowest
 * vertex to topColor at the highest.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect {

    public Color32 topColor = Color.white;
    public Color32 bottomColor = Color.black;

	public override void ModifyMesh (VertexHelper helper)
	{

		if (!IsActive () || helper.currentVertCount == 0) {
			return;
		}

		List<UIVertex> vertices = new List<UIVertex> ();
		helper.GetUIVertexStream (vertices);
			
		// Scans the vertex stream once to find the lowest and highest y.
		float bottomY = vertices [0].position.y;
		float topY = vertices [0].position.y;

		for (int i = 1; i < vertices.Count; i++) {
			float y = vertices [i].position.y;
			if (y > topY) {
				topY = y;
			} else if (y < bottomY) {
				bottomY = y;
			}
		}

		float uiElementHeight = topY - bottomY;

		UIVertex vertex = new UIVertex();
		for (int i = 0; i < helper.currentVertCount; i++) {
			helper.PopulateUIVertex(ref vertex, i);
			// For example, with a bottom of 0 and a top of 100, a vertex at y = 25 takes the
			// colour 25% of the way from bottomColor to topColor.
			vertex.color = Color32.Lerp(bottomColor, topColor, (vertex.position.y - bottomY) / uiElementHeight);
			helper.SetUIVertex(vertex, i);
		}
	}

}
