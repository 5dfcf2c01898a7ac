using System.Collections.Generic;

/// <summary>
/// The bag's contents (_System.bagPack); weapon[i] is shown by child i of bagItemCount.
/// </summary>
public class PackBag
{
	public List<itemInfo> weapon = new List<itemInfo>();
}
