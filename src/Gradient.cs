/*
 * Recolours a UI graphic's vertices with a vertical gradient. Each vertex's colour runs from
 * bottomColor at the lowest vertex to topColor at the highest, according to its height between
 * them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseVertexEffect
{
    [SerializeField]
    private Color32 topColor = Color.white;

    [SerializeField]
    private Color32 bottomColor = Color.black;
    public override void ModifyVertices(List<UIVertex> vertexList)
    {
        if (!IsActive())
        {
            return;
        }
        // The first pass finds the vertical extent; the second gives each vertex t = (y - bottomY)
        // / height. With bottomY -10 and topY 30, a vertex at y 10 gets t 0.5, halfway between the
        // two colours.
        var count = vertexList.Count;
        if (count > 0)
        {
            // 更改 垂直顶点
            float bottomY = vertexList[0].position.y;
            float topY = vertexList[0].position.y;
            for (int i = 1; i < count; i++)
            {
                float y = vertexList[i].position.y;
                if (y > topY)
                {
                    topY = y;
                }
                else if (y < bottomY)
                {
                    bottomY = y;
                } //end if

            } //end for loop

            float height = topY - bottomY;
            // 设置为顶点 的颜色
            for (int i = 0; i < count; i++)
            {
                UIVertex vertex = vertexList[i];
                vertex.color = Color32.Lerp(bottomColor, topColor, (vertex.position.y - bottomY) / height);
                vertexList[i] = vertex;
            } //end for 设置颜色
        }//end if count>0

    } //end method

} //end class
