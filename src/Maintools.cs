/*
 * MonoBehaviour whose Start and Update hooks both have empty bodies.
 */
using LitJson;
using UnityEngine;

public class Maintools : MonoBehaviour {
	
	void Start () {
		
	}
	
	void Update () {
		
	}
	
}
