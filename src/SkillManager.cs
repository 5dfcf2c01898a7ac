/*
 * Holds one static GameObject reference that any code can read or set.
 */
using UnityEngine;

public class SkillManager : MonoBehaviour {
    public static GameObject Morale;
}
