/*
 * Handles clicks on levy rows: "close" destroys the parent, and any other name is read as a levy
 * id, sent in a "Dungeons.putLevyRequest" request, and then the parent is destroyed.
 */
using System;
using UnityEngine;

using Sfs2X;
using Sfs2X.Entities.Data;
using Sfs2X.Core;

public class zhengjiClick : MonoBehaviour {

    private void OnClick(){
        switch (transform.name)
        {
            case "close":
                UISystemManager.uiManager.DestroyResources(transform.parent.gameObject);
            break;
            default:
			// Relies on ZhenJI having renamed the row to its numeric request id.
			int index=Convert.ToInt32(transform.name);
                SFSObject s = new SFSObject(); 
		s.PutInt("levyid",index);
                _System.netWorld.Sendqestion("Dungeons.putLevyRequest",s,false);				
                UISystemManager.uiManager.DestroyResources(transform.parent.gameObject);                        
            break;
        }
    }
}
