/// <summary>
/// Tab group of TabItem_h tabs; works as TabManager_loadOnly, and a jump can choose its tab.
/// </summary>
public class TabManager_h : TabManager_loadOnly
{
	/// <summary>
	/// Selects tab pos: a panel not yet started opens on it, a started one switches to it now.
	/// </summary>
	public void set_first(int pos)
	{
		if (!m_bInited)
		{
			start_tab = pos;
		}
		else
		{
			ClickItem(pos);
		}
	}
}
