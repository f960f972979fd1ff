/*
 * Groups a grid layout's padding, cell size and spacing into one value type.
 */
using UnityEngine;

public struct GridInfo
{
    public RectOffset padding;
    public Vector2 cellSize;
    public Vector2 spacing; 
}
