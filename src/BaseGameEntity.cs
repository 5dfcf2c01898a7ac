/*
 * Base entity holding an integer ID and an overridable telegram handler that declines everything.
 */
using UnityEngine;
using System.Collections;

public class BaseGameEntity : MonoBehaviour {
	
	private int m_ID;
	static ArrayList m_idArray = new ArrayList();

	public int ID()
	{
		return m_ID;
	}

	protected void SetID(int val)
	{
		// Claimed IDs are shared by all entities and never released; a repeated value is ignored,
		// leaving m_ID at 0 if it was unset.
		if (!m_idArray.Contains(val))
		{
			m_idArray.Add(val);
			m_ID = val;
		}
	}
	public virtual bool HandleMessage(Telegram telegram)
    {
        return false;
    }
}
