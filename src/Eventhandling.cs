/*
 * Holds a click handler and a back-to-main-UI handler, both with empty bodies.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class Eventhandling
{
	
	
	public Eventhandling(){}
	
	public void HandingClick ( string _name)
	{
		
	}
	
	
	public void GoBackMainUI ()
	{
		
	}
	
}
