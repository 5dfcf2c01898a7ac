/*
 * One option of a radio-style group that shows its shows objects and hides its hides objects while
 * selected. At Start it registers with its SelsarenCheckBox_Panel and sets its state from
 * first_num. A click on an unselected option calls the panel's Set_Choose, which sends receive_p
 * to every registered option.
 */
using UnityEngine;

public class SelsarenCheckBox_Child : MonoBehaviour {
	
	[SerializeField] private Transform [] shows ;
	[SerializeField] private Transform [] hides ;
	
	bool show = false;
	public int num  ; 
	[SerializeField] private SelsarenCheckBox_Panel cb_p ;

    [SerializeField]
    private string Handle;
	
	
	
	// Use this for initialization
	void Start () {

        cb_p.set_childs(transform);
		// Compares with first_num rather than choose_num. The result is then the same whether or
		// not the panel's Start has already run.
		if (num == cb_p.first_num) {
			Set_Show();
		} else {
			Set_Hide();
		}

	}
	
	/// <summary>
	/// Called by name through SendMessage from SelsarenCheckBox_Panel.Set_Choose.
	/// </summary>
	void receive_p () {
		if (num == cb_p.choose_num) {
			Set_Show() ;
		}else {
			Set_Hide();
		}
	}
	
	void OnClick () {
	    // Clicks on the option that is already shown do nothing.
	    if (!show) {
			cb_p.Set_Choose(num , Handle);
		}
	}
	
	void Set_Show () {
		// An empty hides array returns before shows is touched, so show stays false. Hides are
		// switched first, so an object listed in both arrays ends up active.
		if (hides.Length == 0) {
			Debug.LogError("hides is null");
			return ;
		}
		for (int i = 0 ; i < hides.Length ; i ++) {
			hides[i].gameObject.SetActiveRecursively(false);
		}
		if (shows.Length == 0) {
			Debug.LogError("shows is null");
			return ;
		}
		for (int i = 0 ; i < shows.Length ; i ++) {
			shows[i].gameObject.SetActiveRecursively(true);
		}
		show = true ;
	}
	void Set_Hide () {
		// Mirror of Set_Show. An object listed in both arrays ends up active here too, because
		// hides are set last.
		if (shows.Length == 0) {
			Debug.LogError("shows is null");
			return ;
		}
		for (int i = 0 ; i < shows.Length ; i ++) {
			shows[i].gameObject.SetActiveRecursively(false);
		}
		if (hides.Length == 0) {
			Debug.LogError("hides is null");
			return ;
		}
		for (int i = 0 ; i < hides.Length ; i ++) {
			hides[i].gameObject.SetActiveRecursively(true);
		}
		show = false;
	}
}
