using UnityEngine;
using System.Collections;

public class movie_play : MonoBehaviour
{
	[SerializeField]
	private float 
		end_time;
	
	IEnumerator go_selsaren ()
	{
		// Loads "Selsaren" 2.5 seconds before end_time; an end_time under 2.5 gives a negative wait.
		yield return new WaitForSeconds(end_time - 2.5f);
		Application.LoadLevel ("Selsaren");	
	}
	void Start(){
	}
	
}
