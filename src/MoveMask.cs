/*
 * Feeds a circular mask shader on this object's Image material: a centre plus start and end radii
 * for one circle, and a separate second set with names ending in 2. The Image is cached in Awake,
 * so setters work only after Awake.
 */
using UnityEngine;
using UnityEngine.UI;

// 脚本需要挂在 Image 的物体上
public class MoveMask : MonoBehaviour
{
    private Image Img;

    void Awake()
    {
        Img = GetComponent<Image>();
    }

    public void SetPosition(Vector3 pos)
    {
        // The Vector3 becomes a Vector4 with w set to 0.
        Img.material.SetVector("_Center", pos);
    }

    public void SetCircle(float radiusStart, float radiusEnd)
    {
        Img.material.SetFloat("_RadiusStart", radiusStart);
        Img.material.SetFloat("_RadiusEnd", radiusEnd);
    }

    public void SetPositionAndCircle(Vector3 pos, float radiusStart, float radiusEnd)
    {
        Img.material.SetVector("_Center", pos);
        Img.material.SetFloat("_RadiusStart", radiusStart);
        Img.material.SetFloat("_RadiusEnd", radiusEnd);
    }

    /// <summary>
    /// Only the second circle's properties change here; the first circle keeps its values.
    /// </summary>
    public void SetPositionAndCircle2(Vector3 pos, float radiusStart, float radiusEnd)
    {
        Img.material.SetVector("_Center2", pos);
        Img.material.SetFloat("_RadiusStart2", radiusStart);
        Img.material.SetFloat("_RadiusEnd2", radiusEnd);
    }
}
