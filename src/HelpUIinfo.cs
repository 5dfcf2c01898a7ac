/*
 * Fills a help panel's "tip" label with either a list of lines or a legion war's enrolled and
 * not-enrolled members. If a title label is assigned, it sets the title to the matching serialized
 * caption.
 */
using UnityEngine;
using System.Collections.Generic;

public class HelpUIinfo : MonoBehaviour {

    [SerializeField]
    private string welfare;

    [SerializeField]
    private string registration;

    [SerializeField]
    private UILabel title;

    [SerializeField]
    private string RegisteredMembers;

    [SerializeField]
    private string NotRegisteredMembers;

	public void SetListInfo( List<string> _list)
    {
        string _des = string.Empty;

        int _length = _list.Count;

		for(int i = 0;i< _length;i++)
        {
            // Every line, including the last, ends with "\n", so ["a","b"] gives "a\nb\n"; an
            // empty list clears the label.
            _des += _list[i].ToString()+"\n";
        }

		transform.FindChild ("tip").GetComponent<UILabel> ().text = _des;

		if (title != null) 
		{
			title.text = welfare;
		}

    }

    public void SetRegistrationTypeInfo(ArmywarManager.WarEnrollInfo war )
    {
        // A null war info leaves both the label and the title untouched.
        if (war == null)
            return;

        int a = war.enroll.Count;

        string _des = string.Empty;

        // The header shows count over legionMemberCount, so 3 enrolled of 20 gives "（3/20)". Names
        // follow, joined with a full-width comma.
        _des += RegisteredMembers + "   （" + a.ToString()+"/"+war.legionMemberCount.ToString() + ")\n";

        for (int i = 0; i < a; i++)
        {
            if (i > 0)
                _des += "，";

            _des += war.enroll[i].ToString();
        }

        int b = war.unEnroll.Count;

        _des += "\n";

        _des += NotRegisteredMembers + "   ("+ b.ToString() + "/" + war.legionMemberCount.ToString() + ")\n";

        for (int i=0;i<b;i++)
        {
            if (i > 0)
                _des += "，";

            _des += war.unEnroll[i].ToString();
        }

        transform.FindChild("tip").GetComponent<UILabel>().text = _des;

		if (title != null) 
		{
			title.text = registration;
		}
    }


}
