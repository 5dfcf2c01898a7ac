/*
 * Handles clicks on GM panel buttons by the clicked object's name. "close" destroys the panel and
 * leaves fill-in mode, "do_it" enters fill-in mode, and two names change game data directly. Any
 * other button sends "gmcmd:" plus its world text on channel 2, or in fill-in mode only puts that
 * text into the chat input.
 */
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using UnityEngine;

public class SuperManClick : MonoBehaviour
{
    public string world;
    private static Dictionary<string, int> tg;
    /// <summary>
    /// Static, so pressing "do_it" affects every button until some "close" resets it.
    /// </summary>
    private static bool domyself = false;

    private void OnClick()
    {
        string ui_name = transform.name;
        switch (ui_name)
        {
            case "close":
                domyself = false;
                // Destroys the object three levels up from the close button.
                Destroy(transform.parent.parent.parent.gameObject);
                break;
            case "do_it":
                domyself = true;
                break;
            case "mohua":
                _System.dateBase.skillInfo[21].modName2 = "Test  MAGIC B";
                break;
            case "xingxiu":
                GameDate.isOpenXX = true;
                break;
            default:
                Chat_Send();
                break;
        }
    }

    private void Chat_Send()
    {
        // Sends the command at once unless "do_it" was pressed; in that case the command is placed
        // in the chat input for editing instead.
        if (!domyself)
        {
            SFSObject o = new SFSObject();
            o.PutInt("channel", 2);
            o.PutUtfString("content", "gmcmd:" + world);
            _System.netWorld.Sendqestion("Chat.chat", o);
        }
        else
        {
            UISystemManager.uiManager.chatUI.send_tx.text = "gmcmd:" + world;
        }
    }
}
