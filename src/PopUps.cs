/*
 * A popup with a text label, an OK button and a second button named chance. InitInfo sets the text
 * and the button layout. Button clicks come back through ClickOK or ClickChance, which run
 * ClickAction and then ask PopUpsManager to destroy the popup. A scene popup turns
 * UIManager.isClickScreen off while shown, and a button press turns it back on.
 */
using UnityEngine;
using System.Collections;

public class PopUps : MonoBehaviour
{
    public enum EnType
    {
        doubleType,
        singleType
    }

    public enum EnScence
    {
        UI,
        Scenc
    }

    public enum ActionType
    {
        none,
        activityOpen,
        activityClose
    }

    EnType type;
    private EnScence scenType = EnScence.Scenc;
    ActionType acType;
    [SerializeField]
    private Transform ok, chance;
    [SerializeField]
    private UILabel strEx;
    [SerializeField]
    private string[] strExplain;

    /// <summary>
    /// singleType writes okText onto OK's label, centres OK and hides chance. doubleType moves OK
    /// right to x 105 and shows chance.
    /// </summary>
    public void InitInfo(string okText, string chanceText, string strEx, EnType type, EnScence scType, ActionType acType)
    {
        this.strEx.text = strEx;
        this.type = type;
        this.scenType = scType;
        this.acType = acType;

        switch (type)
        {
         
            case EnType.singleType:
                {
                    ok.FindChild("Label").GetComponent<UILabel>().text = okText;
                    ok.localPosition = new Vector3(0, -54, -6);
                    // SetChanceState is a coroutine, but it sets all four components before its
                    // first yield, so they change during this call.
                    StartCoroutine(SetChanceState(false));
                }
                break;

            case EnType.doubleType:
                {
                    
                    ok.localPosition = new Vector3(105, -54, -6);
                    StartCoroutine(SetChanceState(true));
                }
                break;
        }

        switch (scenType)
        {
            case EnScence.Scenc:
                {
                    UIManager.isClickScreen = false;
                    break;
                }
            default:
                break;
        }
    }

    private void ClickOK()
    {
        ClickAction(true);
        UISystemManager.uiManager.GetComponent<PopUpsManager>().DeletePop();

    }

    private void ClickChance()
    {
        ClickAction(false);

        UISystemManager.uiManager.GetComponent<PopUpsManager>().DeletePop();

    }

    private void ClickAction(bool isSure)
    {

        // Chance on a scene popup turns screen clicks back on; for OK, PopUpsClick does this
        // instead.
        if (!isSure)
        {
            switch (scenType)
            {
                case EnScence.Scenc:
                    {

                        UIManager.isClickScreen = true;
                        break;
                    }
            }
            return;
        }

        switch (acType)
        {
     
            case ActionType.activityOpen:
                break;
            case ActionType.activityClose:
                break;
            default:
                break;
        }
    }

    private IEnumerator SetChanceState(bool state)
    {
        chance.GetComponent<BoxCollider>().enabled = state;
        chance.GetComponent<UIImageButton>().enabled = state;
        chance.FindChild("Background").GetComponent<UISlicedSprite>().enabled = state;
        chance.FindChild("Label").GetComponent<UILabel>().enabled = state;
        yield return null;
    }



}
