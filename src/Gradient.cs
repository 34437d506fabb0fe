/*
 * Recolours a UI graphic's mesh from bottom to top: ModifyMesh flattens the vertices into a
 * triangle list, ApplyGradient blends each vertex colour between bottomColor and topColor by its
 * height, and the list replaces the mesh.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect
{
    public Color32 topColor = Color.white;
    public Color32 bottomColor = Color.black;

    public override void ModifyMesh(VertexHelper vh)
    {
        var vertexList = new List<UIVertex>();
        vh.GetUIVertexStream(vertexList);
        ApplyGradient(vertexList, 0, vertexList.Count);
        // Clearing before re-adding makes the recoloured list replace the mesh instead of being
        // appended to it.
        vh.Clear();
        vh.AddUIVertexTriangleStream(vertexList);
    }

    void ApplyGradient(List<UIVertex> vertexList, int start, int end)
    {
        if (vertexList.Count == 0)
        {
            return;
        }
        float bottomY = vertexList[0].position.y;
        float topY = vertexList[0].position.y;
        for (int i = start; i < end; ++i)
        {
            float y = vertexList[i].position.y;
            if (y > topY)
            {
                topY = y;
            }
            else if (y < bottomY)
            {
                bottomY = y;
            }
        }
        // Each vertex's blend factor is its height within this span; with bottomY -50 and topY 50,
        // a vertex at y 0 gets 0.5, halfway between the two colours.
        float uiElementHeight = topY - bottomY;
        for (int i = start; i < end; ++i)
        {
            UIVertex uiVertex = vertexList[i];
            uiVertex.color = Color32.Lerp(bottomColor, topColor, (uiVertex.position.y - bottomY) / uiElementHeight);
            vertexList[i] = uiVertex;
        }
    }
}
