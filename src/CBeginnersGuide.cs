/*
 * On start, reuses or adds a TypewriterEffect that reveals this object's text at 10 characters per
 * second.
 */
using UnityEngine;

public class CBeginnersGuide :MonoBehaviour
{
    void Start()
    {
        CShowUI _showui = new CShowUI();
        _showui.showTypeWriteEffect(this.transform.gameObject, 10);
    }
}
