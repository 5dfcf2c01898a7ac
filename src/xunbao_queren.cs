/*
 * Runs the confirm dialog for a treasure hunt. On the dialog itself it shows the cost and count
 * for the current hunt type. On its yes button it sends the hunt request, optionally turning off
 * later prompts, and then closes the dialog.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
public class xunbao_queren : MonoBehaviour {

	// Use this for initialization
	void Awake()
	{
		set_info ();
	}
	public int cost;
	public UILabel _cost;
	public UILabel times;
	public int type;
	void set_info(){
		// Every instance, including the yes button, reads type, because OnClick sends it; only the
		// root clone fills the labels.
		type = UISystemManager.uiManager.xunbaoUI.xunbao_type;
		if (transform.name == "queren(Clone)") {

			switch(type){
			// Types 1, 2 and 3 mean 1, 12 and 50 hunts, each with its own cost.
			case 1:
				cost=UISystemManager.uiManager.xunbaoUI.cost1;
				times.text="1";
				break;
			case 2:
				cost=UISystemManager.uiManager.xunbaoUI.cost12;
				times.text="12";
				break;
			case 3:
				cost=UISystemManager.uiManager.xunbaoUI.cost50;
				times.text="50";
				break;

			}
		
			_cost.text=cost.ToString();
		}
	}
	void  OnClick()
	{
		switch(transform.name){
		case "yes":
			SFSObject p = new SFSObject ();
			// A check-mark tween target alpha of 1 is taken as "don't warn again", which adds
			// ask=false and sets dontwarm.
			if(transform.parent.FindChild("dontwarming").FindChild("Checkmark").GetComponent<TweenColor>().to.a==1){
				p.PutBool("ask",false);
				UISystemManager.uiManager.xunbaoUI.dontwarm=true;
			}
			p.PutInt ("type", type);
			_System.netWorld.Sendqestion ("XunBao.xunbao", p);
			
			// Destroys the dialog root, two levels up from the button.
			UISystemManager.uiManager.DestroyResources (transform.parent.parent.gameObject);
			
			break;
		case "no":
			UISystemManager.uiManager.DestroyResources (transform.parent.parent.gameObject);
			break;
		}
		
		
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
