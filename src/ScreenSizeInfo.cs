/*
 * A CSV row holding an integer x, y pair and a float size.
 */
using UnityEngine;

[System.SerializableAttribute]
public class ScreenSizeInfo
{
    [ColumnMappingAttribute("x")]
    public int x;
    [ColumnMappingAttribute("y")]
    public int y;
    [ColumnMappingAttribute("size")]
    public float size;
}
