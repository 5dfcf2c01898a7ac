/*
 * Builds two NGUI lists by hand, with no scene load: the legion transfer list, which clones a row
 * template into a vertical UIGrid, and the saved-account chooser, which fills a UIPopupList.
 * Private fields that the scene would set are written through SetField.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class NguiTests
{
	/// <summary>
	/// Looks only at non-public instance fields of the runtime type; a missing name makes GetField
	/// return null, so SetValue throws.
	/// </summary>
	static void SetField(object target, string name, object value)
	{
		target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	[Fact]
	public void TransferListShowsOneRowPerMemberInTheGrid()
	{
		EngineLoop.Reset();
		GameObject list = new GameObject { name = "List" };
		UIGrid grid = list.AddComponent<UIGrid>();
		grid.arrangement = UIGrid.Arrangement.Vertical;
		grid.cellHeight = 60f;
		GameObject row = new GameObject { name = "Row" };
		GameObject name = new GameObject { name = "name" };
		name.AddComponent<UILabel>();
		name.transform.parent = row.transform;
		TransferUIInfo transfer = new GameObject { name = "Transfer" }.AddComponent<TransferUIInfo>();
		SetField(transfer, "list", list.transform);
		// The unparented "Row" object is the template that each member's row is copied from.
		SetField(transfer, "child", row.transform);
		EngineLoop.Step();

		// Each member gets a copy of the row named after its legionMemberId; the vertical grid
		// with cellHeight 60 places row i at y = -60 × i, so the second row sits at (0, -60, 0).
		transfer.SetMemberList(new List<CgetLegionMemberList>
		{
			new CgetLegionMemberList { legionMemberId = 7, userRoleName = "Zhao" },
			new CgetLegionMemberList { legionMemberId = 9, userRoleName = "Qian" },
		});

		Transform second = list.transform.FindChild("9");
		Assert.Equal(2, list.transform.childCount);
		Assert.Equal("Qian", second.FindChild("name").GetComponent<UILabel>().text);
		Assert.Equal(new Vector3(0f, -60f, 0f), second.localPosition);
	}

	[Fact]
	public void SavedAccountsFillTheLoginChooserLatestFirst()
	{
		EngineLoop.Reset();
		GameObject login = new GameObject { name = "Login" };
		accountlist accounts = login.AddComponent<accountlist>();
		accounts._account = new GameObject { name = "Account" }.AddComponent<UILabel>();
		accounts.list = new GameObject { name = "Popup" }.AddComponent<UIPopupList>();
		accounts.list.eventReceiver = login;
		new GameObject { name = "Label" }.AddComponent<UILabel>().transform.parent = accounts.list.transform;
		// Three saves in a row; the chooser lists them newest first and shows the newest in the
		// account label.
		accounts.save_account("alice");
		accounts.save_account("bob");
		accounts.save_account("carol");

		// Five frames let the chooser fill its popup and label from the saved list.
		EngineLoop.Run(5);

		Assert.Equal(new[] { "carol", "bob", "alice" }, accounts.list.items);
		Assert.Equal("carol", accounts._account.text);
	}
}
