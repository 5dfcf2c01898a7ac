/*
 * Button script that forwards a click by its GameObject name, Chance or OK, to the parent popup's
 * ClickChance or ClickOK.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopUpsClick : MonoBehaviour
{
   private static Dictionary<string,int> rg;

	void OnClick()
	{
        switch (name)
        {
            case "Chance":
                transform.parent.SendMessage("ClickChance");
                break;
            case "OK":
                transform.parent.SendMessage("ClickOK");
                UIManager.isClickScreen = true;
                break;
        }
	}
}
