/*
 * A CSV row naming an atlas and a sprite, keyed by an integer ID.
 */
using UnityEngine;

[System.SerializableAttribute]
public class UIinformation {
    [ColumnMappingAttribute("ID")]
     public int Id;
    [ColumnMappingAttribute("Atals")]
    public string atals;    //地址
    [ColumnMappingAttribute("Sprite")]
    public string spritName;        //图片名字
}
