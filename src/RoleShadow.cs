/*
 * Caches its own transform on Start; CreateTran does nothing.
 */
using UnityEngine;

public class RoleShadow : MonoBehaviour {
    private Transform onself;
    void Start()
    {
        onself = transform;
    }
    public void CreateTran()
    {
    }
}
