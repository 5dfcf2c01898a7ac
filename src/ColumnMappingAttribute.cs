using System;
using System.Globalization;
using System.Reflection;
using Kent.Boogaart.KBCsv;
using UnityEngine;

/// <summary>
/// Marks a field of a table row class with the header of the CSV column it is read from.
/// CsvImporter binds it to the header (Init), then fills the field from each row (ParseTo).
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class ColumnMappingAttribute : Attribute
{
	private string[] m_columns;
	private int m_index = -1;

	/// <summary>
	/// For an asset field: the Resources path pattern, {0} being the cell.
	/// </summary>
	public string ImportParam { get; set; }

	public FieldInfo TargetField { get; set; }

	public ColumnMappingAttribute(string column)
		: this(new string[] { column })
	{
	}

	public ColumnMappingAttribute(string[] columns)
	{
		m_columns = columns;
	}

	/// <summary>
	/// Binds to the first of the names that the header holds. With none of them, the field is
	/// never set and keeps its default.
	/// </summary>
	public void Init(HeaderRecord header)
	{
		m_index = -1;
		foreach (string column in m_columns)
		{
			m_index = header.IndexOf(column);
			if (m_index >= 0) break;
		}
	}

	/// <summary>
	/// An empty cell gives a string field "" and leaves any other field at its default.
	/// </summary>
	public void ParseTo(DataRecord record, object item)
	{
		if (m_index < 0) return;
		string cell = record[m_index];
		Type type = TargetField.FieldType;
		if (type == typeof(string))
		{
			TargetField.SetValue(item, cell);
		}
		else if (cell.Length == 0)
		{
			return;
		}
		else if (type == typeof(GameObject))
		{
			TargetField.SetValue(item, Resources.Load(string.Format(ImportParam, cell)) as GameObject);
		}
		else
		{
			TargetField.SetValue(item, Convert.ChangeType(cell, type, CultureInfo.InvariantCulture));
		}
	}
}
