/*
 * Declares an empty component with no fields or methods.
 */
using UnityEngine;
using EasyMotion2D;

public class testCama : MonoBehaviour
{
}
