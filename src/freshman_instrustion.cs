using UnityEngine;

/// <summary>
/// Root of the new-player instruction panel "freshman_instrustion"; UIManager keeps it as
/// freshman_instrustionUI while the panel is open.
/// </summary>
public class freshman_instrustion : MonoBehaviour
{
}
