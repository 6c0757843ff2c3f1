/*
 * Scrolls the normal map on this object's material over time by rewriting its "_BumpMap" texture
 * offset every frame.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class UVScroller : MonoBehaviour
{
    public float scrollSpeed;
    public float Direction1;
    public float Direction2;
    public float offset;

    public UVScroller()
    {
        scrollSpeed = 0.0001f;
        Direction1 = 7 * -1;
        Direction2 = 0.002f;
        offset = 0.1f;
    }

    public void Update()
    {
        offset = Time.time * scrollSpeed;
        // At Time.time 100 the offset is 0.01, which gives x = 0.01 / -7 ≈ -0.0014 and y = 0.01 /
        // 0.002 = 5.
        this.  GetComponent <Renderer>().material
       .SetTextureOffset("_BumpMap", new Vector2(offset / Direction1, offset / Direction2));
    }

    public void Main()
    {
    }
}
