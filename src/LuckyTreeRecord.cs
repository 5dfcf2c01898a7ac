/*
 * Fills a cloned popup with text by copying a template label into its list child. It creates
 * either one label per water record or a single explanation label, then destroys the template.
 */
using UnityEngine;

public class LuckyTreeRecord : MonoBehaviour {

    [SerializeField]
    UILabel child;
    [SerializeField]
    string explain;
    /// <summary>
    /// Stacks labels 65 units apart downward from the template position. Example: a template at y=0
    /// puts entries at 0, -65 and -130. An empty list adds no labels but still destroys the
    /// template.
    /// </summary>
    public void SetRecord(string[] list)
    {
        if (child == null)
        {
            Debug.LogError("LuckyTreeRecord/SetRecord/child is null");
            return;
        }
		Vector3 springPoint=child.transform.localPosition;

        for (int i = 0; i < list.Length; i++)
        {
            GameObject clone = Instantiate(child.gameObject) as GameObject;
            clone.transform.parent = transform.FindChild("list");
			clone.transform.localPosition=springPoint;
			springPoint.y=springPoint.y-65;
            clone.transform.localScale = new Vector3(31 , 31,1);
            clone.transform.GetComponent<UILabel>().text = list[i];
            clone.name = i.ToString();

        }

        UISystemManager.uiManager.DestroyResources(child.transform.gameObject);
    }
    //--------------------------------------
    //幸运果说明
    //--------------------------------------
    public void SetLuckyTreeExplain()
    {

        GameObject clone = Instantiate(child.gameObject) as GameObject;
        clone.transform.parent = transform.FindChild("list");
        clone.transform.localPosition = child.transform.localPosition;
        clone.transform.localScale = new Vector3(31, 31, 1);
        clone.transform.GetComponent<UILabel>().text = explain;

        UISystemManager.uiManager.DestroyResources(child.transform.gameObject);
    }
}
