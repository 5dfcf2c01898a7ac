using UnityEngine;

/// <summary>
/// Holds the MyBehaviourController of a fighter and drives the fighter's state handlers: a change of
/// behaviour calls "On_&lt;state&gt;_Start" on the object's components, and every frame calls
/// "On_&lt;state&gt;_Update" with the seconds spent in that state.
/// </summary>
public class MyBehaviourControllerHolder : MonoBehaviour
{
	private MyBehaviourController m_controller;
	private float m_stateTime;

	public MyBehaviourController beHaviourController
	{
		get
		{
			if (m_controller == null)
			{
				m_controller = GetComponent<MyBehaviourController>();
				if (m_controller == null)
				{
					m_controller = gameObject.AddComponent<MyBehaviourController>();
				}
				m_controller.onBehaviourChange += OnBehaviourChange;
			}
			return m_controller;
		}
	}

	/// <summary>
	/// Moves to the named behaviour when the current one accepts it.
	/// </summary>
	public void ChangeState(string name)
	{
		RoleBehaviour current = beHaviourController.GetRoleBehaviour(beHaviourController.currentBehaviourName);
		if (current != null && !current.isAccept(name))
		{
			return;
		}
		beHaviourController.DoBeHaviour(name);
	}

	private void OnBehaviourChange(string prev, string next)
	{
		m_stateTime = 0;
		SendMessage("On_" + next + "_Start", null, SendMessageOptions.DontRequireReceiver);
	}

	void Update()
	{
		string current = beHaviourController.currentBehaviourName;
		if (current == string.Empty)
		{
			return;
		}
		m_stateTime += Time.deltaTime;
		SendMessage("On_" + current + "_Update", m_stateTime, SendMessageOptions.DontRequireReceiver);
	}
}
