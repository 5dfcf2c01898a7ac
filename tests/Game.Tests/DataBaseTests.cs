/*
 * Builds a DataBase on a bare object and fills each of its public TextAsset fields with the CSV
 * file of the same name from the data folder. Waking it parses every table into lookups keyed by
 * id or index name, and the asserts follow links across tables, such as a role's skill and a
 * skill's buff.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// The game's data tables: DataBase parses the CSV files of data/, handed to it as its inspector
// TextAssets, when it wakes.
public class DataBaseTests
{
	[Fact]
	public void AwakeFillsAndIndexesEveryTable()
	{
		EngineLoop.Reset();
		string data = EngineLoop.FindFolder("data");
		DataBase db = null;
		EngineLoop.Build(() =>
		{
			db = new GameObject().AddComponent<DataBase>();
			// A field named X is loaded from data/X.csv, so a new TextAsset field needs a file of
			// that name.
			foreach (FieldInfo field in typeof(DataBase).GetFields())
				if (field.FieldType == typeof(TextAsset))
					field.SetValue(db, EngineLoop.LoadTextAsset(data + "/" + field.Name + ".csv"));
		});

		Assert.Equal("关羽", db.roleInfo[1].name);
		Assert.Equal("蜀国名将，手持青龙偃月刀。", db.roleInfo[1].des);
		Assert.Equal("怒吼", db.skillInfo[db.roleInfo[2].skillId].skillName);
		Assert.Equal("攻击提升", db.buffinfo[db.skillInfo[2].buffID].des);
		// An empty cell reads as string.Empty, not null.
		Assert.Equal(string.Empty, db.skillInfo[46].modName2);
		// duplicate maps a key to a list of rows kept in pointId order.
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7 }, db.duplicate[1].ConvertAll(d => d.pointId));
		Assert.Equal("bg_1", db.duplicate[1][1].background);
		Assert.Equal(2, db.toolinfo["equip_01"].type);
		Assert.Equal("sword01", db.weaponinfo["equip_01"].ModA);
		Assert.Equal("劈砍", db.skillInfo[db.monster[1001].skillID].skillName);
		Assert.Equal(string.Empty, db.monster[1001].skillshow);
		Assert.StartsWith("背包", db.instruction_info["Bag"].des);
		Assert.Equal(1000, db.WorldbossInfo[9001].time);
		Assert.Equal("吕布", db.ArmybossInfo[9101].bossName);
		Assert.Equal(2, db._warmming.Length);
		// The _warmming array and the warmming lookup hold the same objects: the array's second
		// entry is warmming[2].
		Assert.Same(db._warmming[1], db.warmming[2]);
		Assert.Equal("攻击提升10%", db.externBuff[1].title);
		// After Awake these two fields are null.
		Assert.Null(db.roleInfoAsset);
		Assert.Null(db._roleInfo);
	}
}
