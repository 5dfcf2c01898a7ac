// Stand-in for Kent.Boogaart.KBCsv.CsvReader: reads a header record, then data records, from
// comma-separated text; the parsing (quotes, line breaks in quotes) is CsvHelper's.
using System;
using System.IO;

namespace Kent.Boogaart.KBCsv
{
	public class CsvReader : IDisposable
	{
		private readonly CsvHelper.CsvReader reader;

		public CsvReader(TextReader textReader)
		{
			reader = CsvHelper.CsvReader.Create(textReader, new CsvHelper.CsvReaderOptions { Separator = ',' }, false);
		}

		public HeaderRecord ReadHeaderRecord()
		{
			reader.ReadHeader();
			return new HeaderRecord(reader.Headers);
		}

		/// <summary>The next record, or null at the end of the text.</summary>
		public DataRecord ReadDataRecord()
		{
			return reader.Read() ? new DataRecord(reader.Current.ToArray()) : null;
		}

		public void Dispose()
		{
			reader.Dispose();
		}
	}
}
