/*
 * Holds one row of building data; each field is tied to a named source column by its ColumnMapping
 * attribute.
 */
using System;
using UnityEngine;
using LitJson;


[Serializable]	//序列化
public class BuildingInfo
{

		[ColumnMapping(new string[]{"BuildID"})]
		public int id;

		[ColumnMapping(new string[]{"名"})]
		public string name;

		[ColumnMapping(new string[]{"建筑"})]
		public string buildName;

		[ColumnMapping(new string[]{"等级"})]
		public int level;



}
