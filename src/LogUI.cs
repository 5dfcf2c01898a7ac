/*
 * Renders the legion log as rows cloned from a record template under list, each showing a time and
 * a content text. The template comes from the inspector or, when unassigned, from the
 * "UI/ArmyGroup/record" prefab. Existing rows are not removed, so each call adds rows starting
 * again at the template position.
 */
using UnityEngine;
using System.Collections.Generic;
public class LogUI : MonoBehaviour {

    [SerializeField]
    private Transform list;

    [SerializeField]
    private Transform child;



    [SerializeField]
    private string time;
    [SerializeField]
    private string des;

    private Transform onself;
	void Start ()
    {
        onself = transform;
    }


    /// <summary>
    /// 初始化日志
    /// </summary>
    /// <param name="_list"></param>
    public void InitLogInfo(List<CgetLegionLogList> _list)
    {
        SetChild();

        // A missing list target stops here, after the template has already been loaded.
        if (list == null)
            return;

        int _length = _list.Count;

        Vector3 _start = this.child.localPosition;

        for(int i = 0; i < _length; i++)
        {
            GameObject _c = Instantiate(this.child.gameObject) as GameObject;
            _c.transform.parent = list;
            _c.transform.localScale = Vector3.one;

            // Rows step 60 units down, so row i sits at template y minus 60·i.
            if (i > 0)
                _start.y -= 60;

            _c.transform.localPosition = _start;

            Transform _tChild = _c.transform.FindChild(time);
            _tChild.GetComponent<UILabel>().text = _list[i].showTime;

            Transform _dChild = _c.transform.FindChild(des);
            _dChild.GetComponent<UILabel>().text = _list[i].content;
        }

    }


    void SetChild()
    {
        if (child != null)
            return;

        GameObject _child = Resources.Load("UI/ArmyGroup/record") as GameObject;

        child = _child.transform;
    }
}
