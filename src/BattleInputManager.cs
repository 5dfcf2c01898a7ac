/*
 * Opens a combat info window when a battle character is clicked during battle. SetInit picks the
 * camera and, in battle mode, loads the window prefab. On each left mouse press, Update raycasts
 * from that camera. If the hit object carries a MyBattlerCharantBeHaviour and the UI root has no
 * CombatWindow child yet, it places a copy of the prefab under the UI root and passes it that
 * character's current role info.
 */
using EasyMotion2D;
using UnityEngine;

public class BattleInputManager : MonoBehaviour
{
    public Camera easyCamera;

    int layerMask = -13;//ingore raycast
    public bool isBattleType;

    private GameObject combatWindow;

    /// <summary>
    /// This must run with true before Update can open a window, since combatWindow is only loaded
    /// here. An easyCamera that is already assigned is kept.
    /// </summary>
    public void SetInit(bool isBattleType)
    {
        if (easyCamera == null)
        {
            easyCamera = _System.Instance.BattlerCamera;
        }
        this.isBattleType = isBattleType;
        if (isBattleType)
        {
            combatWindow = Resources.Load("UI/Public/CombatWindow") as GameObject;
        }
        else
        {
            combatWindow = null;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (!isBattleType)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = easyCamera.camera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // The raycast has no distance limit and no layer mask argument.
            if (Physics.Raycast(ray, out hit) && hit.transform.GetComponent<MyBattlerCharantBeHaviour>() != null)
            {

                // The name given below is what this lookup matches, so another click while a
                // window is open does nothing.
                if (UISystemManager.uiManager.transform.FindChild("CombatWindow") == null)
                {

                    GameObject go = Instantiate(combatWindow) as GameObject;
                    go.transform.parent = UISystemManager.uiManager.transform.transform;
                    // These are copied after reparenting, so the prefab's own offset and scale
                    // apply relative to the UI root.
                    go.transform.localPosition = combatWindow.transform.localPosition;
                    go.transform.localScale = combatWindow.transform.localScale;
                    go.name = "CombatWindow";
                    go.GetComponent<ComBat>().SetComBatInfo(hit.transform.GetComponent<MyBattlerCharantBeHaviour>().GetCurrentBattleRoleInfo());
                }
            }
        }
    }
}
