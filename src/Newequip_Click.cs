/*
 * Handles the close and go buttons of the new-equipment popup by object name. Both turn screen
 * clicks back on and destroy the popup root two levels up; go also shows an "equip succeeded"
 * toast.
 */
using UnityEngine;

/// <summary>
/// 自动装备在新界面显示
/// </summary>
public class Newequip_Click : MonoBehaviour
{
    private void OnClick()
    {
        string ob_s = transform.name;
        switch (ob_s)
        {
            case "close":
                UIManager.isClickScreen = true;
                Destroy(transform.parent.parent.gameObject);
                break;
            case "go":
                UIManager.isClickScreen = true;
                UISystemManager.uiManager.Load_Tx_Warming("装备成功", 1);
                Destroy(transform.parent.parent.gameObject);
                break;
        }
    }
}
