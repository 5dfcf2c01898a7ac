// Stand-in for Kent.Boogaart.KBCsv.HeaderRecord: the column names of a CSV text.
using System.Collections.Generic;

namespace Kent.Boogaart.KBCsv
{
	public class HeaderRecord
	{
		private readonly List<string> columns;

		public HeaderRecord(IEnumerable<string> columns)
		{
			this.columns = new List<string>(columns);
		}

		/// <summary>The index of the column with exactly this name, or -1 if there is none.</summary>
		public int IndexOf(string column)
		{
			return columns.IndexOf(column);
		}
	}
}
