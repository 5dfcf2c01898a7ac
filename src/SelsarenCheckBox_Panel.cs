/*
 * Holds the selected index of an option group and the options that registered at runtime.
 * Set_Choose stores the index, notifies each option, then sends an optional handler message to
 * itself.
 */
using UnityEngine;

public class SelsarenCheckBox_Panel : MonoBehaviour {
	
	public int first_num ;
	public int choose_num ;

	public Transform [] childs ;
	
	void Start () {
		choose_num = first_num ;
	}
	
	void Update () {
	}
	
	/// <summary>
	/// Grows the array by one and copies the existing entries, so entries set in the inspector are
	/// kept: 2 entries become 3.
	/// </summary>
	public void set_childs (Transform p_c) {
		Transform [] p_childs = new Transform[childs.Length + 1] ;
		for (int i = 0 ; i < p_childs.Length -1 ; i ++) {
			p_childs[i] = childs [i];
		}
		p_childs [childs.Length] = p_c;
		childs = p_childs ;
	}

    public void Set_Choose(int num, string Handle)
    {
		choose_num = num ;
		for (int i = 0 ; i < childs.Length ; i ++) {
			childs[i].SendMessage("receive_p");
		}

        // An empty Handle skips the extra message. Any other name is sent to components on this
        // GameObject.
        if (Handle != string.Empty)
        {
            transform.SendMessage(Handle);
        }

	}
}
