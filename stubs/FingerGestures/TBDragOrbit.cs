// Plain stand-in for the FingerGestures toolkit's TBDragOrbit, the script that orbits a camera
// around its target as the player drags. There is no touch screen here, so it only keeps whether
// it is enabled.
using UnityEngine;

public class TBDragOrbit : MonoBehaviour
{
}
