/*
 * Recolors a Text's generated mesh as a vertical gradient. ModifyMesh copies every vertex, finds
 * the lowest and highest y, and turns each vertex's height into a 0–1 fraction. CenterColor maps
 * that fraction to a bottom-to-top color, with center moving where the midpoint color falls.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[AddComponentMenu("UI/Effects/TextGradient")]  
[RequireComponent(typeof(Text))]
public class Gradient : BaseMeshEffect
{
    public Color32 topColor = Color.white;  
    public Color32 bottomColor = Color.black;
    [Range(0, 1)] public float center = 0.5f;

    public override void ModifyMesh(VertexHelper vh)
    { 
        if (!IsActive())   {  
            return; 
        }  
        int count = vh.currentVertCount;
        if (count == 0)  {  
            return;  
        }    
        List<UIVertex> vertexList = new List<UIVertex>();
        for (int i = 0; i < count; i++) {   
            UIVertex uiVertex = new UIVertex();
            vh.PopulateUIVertex(ref uiVertex, i);
            vertexList.Add(uiVertex);
        }  
        // Both extremes start from the first vertex, so the scan can begin at index 1.
        float topY = vertexList[0].position.y;
        float bottomY = vertexList[0].position.y;
        for (int i = 1;  i < count; i++) {    
            float y = vertexList[i].position.y;  
            if (y > topY) { 
                topY = y;    
            }  
            else if (y < bottomY) {
                bottomY = y;   
            }  
        }
        float uiElementHeight = topY - bottomY;
        for (int i = 0;  i < count; i++) {  
            UIVertex uiVertex = vertexList[i];  
            // Example: bottomY 0, height 40 and a vertex at y 10 give a fraction of 0.25.
            uiVertex.color = CenterColor(bottomColor, topColor, (uiVertex.position.y - bottomY) / uiElementHeight);
            vh.SetUIVertex(uiVertex, i);
        }
    }  

    // 颜色变换的位置调整
    private Color32 CenterColor(Color32 bc,Color32 tc,float time) {
        if (center == 0) {
            return bc;
        }
        if (center == 1) {
            return tc;
        }
        // The midpoint color is always the even blend of both colors; center only moves where
        // along the height it appears. With center 0.25 and fraction 0.5, the upper lerp runs
        // (0.5-0.25)/0.75 ≈ 0.33 of the way from midpoint to top.
        Color32 ctor = Color32.Lerp(bottomColor, topColor,0.5f);
        Color32 valueColor = tc;
        if(time < center) {
            valueColor = Color32.Lerp(bottomColor, ctor, time / center);  
        }else {
            valueColor = Color32.Lerp(ctor, topColor, (time - center) / (1- center));
        }
        return valueColor;
    }
}
