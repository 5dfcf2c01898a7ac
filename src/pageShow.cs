using LitJson;
using _System;
using UnityEngine;
public class pageShow : MonoBehaviour {
	

}
