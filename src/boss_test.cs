/*
 * Test controller for a character driven by the arrow keys: forward and back at 5 units per
 * second, turning at 50 degrees per second. Entering a trigger named "item" sends a drop-reward
 * request with that item's name and count, then destroys the item. Any other trigger reverses the
 * keys so they move the character the opposite way at 8 units per second until it leaves.
 */
using UnityEngine;
using System.Collections;

public class boss_test : MonoBehaviour
{
	int type = 1;
	string act = "go";
	// Use this for initialization
	void Start ()
	{
	}
	
	IEnumerator play_an ()
	{
		// Plays "idle" after 1.5 s four times (type 1 to 4), then "idle0" after 2 s, and loops by
		// restarting itself by name.
		if (type < 5)
		{
			yield return new WaitForSeconds(1.5f);
			transform.GetComponent<Animation> ().Play ("idle", AnimationPlayMode.Mix);
			type++;
		} else
		{
			yield return new WaitForSeconds(2f);
			transform.GetComponent<Animation> ().Play ("idle0", AnimationPlayMode.Mix);
			type = 1;
		}	
		StartCoroutine("play_an");	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKey (KeyCode.UpArrow))
		{
			if (act == "go")
			{
				transform.Translate (Vector3.forward * Time.deltaTime * 5);	
			} else
			{
				transform.Translate (Vector3.forward * Time.deltaTime * -8);
			}
		} else if (Input.GetKey (KeyCode.DownArrow))
		{
			if (act == "go")
			{
				transform.Translate (Vector3.back * Time.deltaTime * 5);
			} else
			{
				transform.Translate (Vector3.back * Time.deltaTime * -8);
			}
		}
		
		
		if (Input.GetKey (KeyCode.LeftArrow))
		{
			transform.Rotate (Vector3.down * Time.deltaTime * 50);	
		} else if (Input.GetKey (KeyCode.RightArrow))
		{
			transform.Rotate (Vector3.up * Time.deltaTime * 50);
		}			
	}
	
	void OnTriggerEnter (Collider otherObject)
	{
		Debug.Log (otherObject.transform.name);
		if (otherObject.transform.name == "item")
		{
			hit_item (otherObject.transform);	
		} else
		{
			// Switches Update to the reversed, faster movement until OnTriggerExit restores "go".
			act = "stop";
		}
	}
	
	void OnTriggerExit ()
	{
		if (act == "stop")
		{
			act = "go";
		}
	}
	
	void hit_item (Transform tran)
	{
		Sfs2X.Entities.Data.SFSObject res = new Sfs2X.Entities.Data.SFSObject ();
		DropDownItemAttribute racharacterCtrl = tran.GetComponent<DropDownItemAttribute>();
		res.PutUtfString ("toolIndexName", racharacterCtrl.item.indexName);
		res.PutInt ("count", racharacterCtrl.item.count);
		_System.netWorld.Sendqestion ("LuckyTree.getDropDownReward", res,false);
		Destroy (tran.gameObject);
	}
	
	void move_back ()
	{	Debug.Log ("in");
		if (Input.GetKey (KeyCode.UpArrow))
		{
			Debug.Log ("in");
			transform.Translate (Vector3.forward * Time.deltaTime * -5);	
		} else if (Input.GetKey (KeyCode.DownArrow))
		{
			Debug.Log ("in");
			transform.Translate (Vector3.back * Time.deltaTime * -5);
		}
		
	}
}
