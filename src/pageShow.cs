/*
 * Empty MonoBehaviour declaring no fields or methods.
 */
using LitJson;
using UnityEngine;
public class pageShow : MonoBehaviour {
	

}
