/*
 * Exposes destroying this component's GameObject as a parameterless method named Destroy.
 */
using UnityEngine;

public class NewTaskManager : MonoBehaviour
{
    void Destroy()
    {
        Destroy(transform.gameObject);
    }
}
