/*
 * Colors a UI element's vertices with a vertical gradient from bottomColor at its lowest point to
 * topColor at its highest.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/Gradient")]
public class GradienText : BaseMeshEffect
{
    public Color32 topColor = Color.blue;
    public Color32 bottomColor = Color.black;

    public override void ModifyMesh(VertexHelper helper)
    {

        // Nothing to do when the effect is off or the mesh is empty, which also keeps verts[0]
        // below valid.
        if (!IsActive() || helper.currentVertCount == 0)
        {
            return;
        }
        List<UIVertex> verts = new List<UIVertex>();
        
        // The vertex stream is used only to find the vertical extent; colors are then written per
        // vertex by index.
        helper.GetUIVertexStream(verts);       

        
        // Starts both bounds at the first vertex and widens them over the rest.
        float bottomY = verts[0].position.y;
        float topY = verts[0].position.y;
        
        for (int i = 1; i < verts.Count; i++)
        {
            float y = verts[i].position.y;
            if (y > topY)
            {
                topY = y;
            }
            else if (y < bottomY)
            {
                bottomY = y;
            }
        }
        
        float uiElementHeight = topY - bottomY;
        
        UIVertex uiVertex = new UIVertex();
        for (int i = 0; i < helper.currentVertCount; i++)
        {
            helper.PopulateUIVertex(ref uiVertex, i);
            // Blend factor is the vertex's height fraction: with bottom 0 and top 20, a vertex at
            // y 5 gets 0.25, a quarter of the way to topColor.
            uiVertex.color = Color32.Lerp(bottomColor, topColor, (uiVertex.position.y - bottomY) / uiElementHeight);                                      
            helper.SetUIVertex(uiVertex, i);
        }
    }
}
