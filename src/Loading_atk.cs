/*
 * Puts itself on the tip UI layer when it wakes and, at start, shows one randomly picked text from
 * the shared database's warming entries on its label. DeleteItself, when run as a coroutine,
 * destroys the game object and ends at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Loading_atk : MonoBehaviour
{
    private bool find_battle = false;
    
	public UILabel label;
    private string mes;

	#region mono
	void Awake()
    {
        UISystemManager.uiManager.setlayer(this.transform, GameLayer.Tip);
    }

    void Start()
    {
        set_mes();
    }
	#endregion

    private void set_mes()
    {
        WarmmingInfo[] warming_info = _System.dateBase._warmming;
        int size = warming_info.Length;
        // The integer overload of Random.Range leaves out the upper bound, so find falls between 0
        // and size - 1.
        int find = Random.Range(0, size);
        mes = warming_info[find].tex;
        label.text = mes;
    }

    public IEnumerator DeleteItself()
    {
        if (this.transform != null)
            Destroy(this.transform.gameObject);
        yield break;
    }
}
