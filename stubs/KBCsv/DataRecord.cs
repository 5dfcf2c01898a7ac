// Stand-in for Kent.Boogaart.KBCsv.DataRecord: the cells of one CSV row.
namespace Kent.Boogaart.KBCsv
{
	public class DataRecord
	{
		private readonly string[] values;

		public DataRecord(string[] values)
		{
			this.values = values;
		}

		public string this[int index]
		{
			get { return values[index]; }
		}
	}
}
