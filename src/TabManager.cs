/// <summary>
/// Tab group of TabItem tabs; works as TabManager_loadOnly.
/// </summary>
public class TabManager : TabManager_loadOnly
{
}
