/*
 * Holds the string keys JinBi and YinBi on a Unity component.
 */
using UnityEngine;

/// <summary>
/// 钱币设置（金币银币）
/// </summary>
public class MonerySet : MonoBehaviour
{
    private string JinBi = "JinBi";
    private string YinBi = "YinBi";
}
