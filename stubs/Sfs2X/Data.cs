// Small working replacement for the SmartFox client API's data containers (Sfs2X.Entities.Data):
// objects and arrays holding typed values, written from the calls the game's scripts make.
// A missing key or a value of another kind gives the type's default; numbers convert between
// number types and an array converts to int[] or string[], so plain JSON data files can feed them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Sfs2X.Entities.Data
{
	public interface ISFSObject
	{
		bool ContainsKey(string key);
		string[] GetKeys();
		int Size();
		bool GetBool(string key);
		int GetInt(string key);
		long GetLong(string key);
		float GetFloat(string key);
		double GetDouble(string key);
		string GetUtfString(string key);
		int[] GetIntArray(string key);
		string[] GetUtfStringArray(string key);
		ISFSObject GetSFSObject(string key);
		ISFSArray GetSFSArray(string key);
		void PutBool(string key, bool value);
		void PutInt(string key, int value);
		void PutUtfString(string key, string value);
		void PutIntArray(string key, int[] value);
		void PutSFSObject(string key, ISFSObject value);
		void PutSFSArray(string key, ISFSArray value);
	}

	/// <summary>A collection of its values, as the scripts' foreach loops and casts read it.</summary>
	public interface ISFSArray : ICollection
	{
		int Size();
		int GetInt(int index);
		string GetUtfString(int index);
		ISFSObject GetSFSObject(int index);
		void AddInt(int value);
		void AddSFSObject(ISFSObject value);
	}

	public class SFSObject : ISFSObject
	{
		internal readonly Dictionary<string, object> values = new Dictionary<string, object>();

		object Get(string key)
		{
			object value;
			values.TryGetValue(key, out value);
			return value;
		}

		public bool ContainsKey(string key) { return values.ContainsKey(key); }
		public string[] GetKeys() { return new List<string>(values.Keys).ToArray(); }
		public int Size() { return values.Count; }
		/// <summary>
		/// A missing key, or a stored number of another type, gives false or 0 here, or is
		/// converted. The SmartFox client casts the stored value, so both cases throw there.
		/// </summary>
		public bool GetBool(string key) { return Value.Bool(Get(key)); }
		public int GetInt(string key) { return Value.Int(Get(key)); }
		public long GetLong(string key) { return Value.Long(Get(key)); }
		public float GetFloat(string key) { return Value.Float(Get(key)); }
		public double GetDouble(string key) { return Value.Double(Get(key)); }
		public string GetUtfString(string key) { return Get(key) as string; }
		public int[] GetIntArray(string key) { return Value.IntArray(Get(key)); }
		public string[] GetUtfStringArray(string key) { return Value.StringArray(Get(key)); }
		public ISFSObject GetSFSObject(string key) { return Get(key) as ISFSObject; }
		public ISFSArray GetSFSArray(string key) { return Get(key) as ISFSArray; }
		public void PutBool(string key, bool value) { values[key] = value; }
		public void PutInt(string key, int value) { values[key] = value; }
		public void PutLong(string key, long value) { values[key] = value; }
		public void PutUtfString(string key, string value) { values[key] = value; }
		public void PutIntArray(string key, int[] value) { values[key] = value; }
		public void PutSFSObject(string key, ISFSObject value) { values[key] = value; }
		public void PutSFSArray(string key, ISFSArray value) { values[key] = value; }
	}

	public class SFSArray : ISFSArray
	{
		internal readonly List<object> values = new List<object>();

		/// <summary>
		/// An index out of range gives null here, and so the getters return their default. The
		/// SmartFox client indexes its list and throws.
		/// </summary>
		object Get(int index) { return index >= 0 && index < values.Count ? values[index] : null; }

		public int Size() { return values.Count; }
		public int Count { get { return values.Count; } }
		public int GetInt(int index) { return Value.Int(Get(index)); }
		public string GetUtfString(int index) { return Get(index) as string; }
		public ISFSObject GetSFSObject(int index) { return Get(index) as ISFSObject; }
		public void AddInt(int value) { values.Add(value); }
		public void AddSFSObject(ISFSObject value) { values.Add(value); }
		public IEnumerator GetEnumerator() { return values.GetEnumerator(); }
		public void CopyTo(Array array, int index) { ((ICollection)values).CopyTo(array, index); }
		public bool IsSynchronized { get { return false; } }
		public object SyncRoot { get { return values; } }
	}

	/// <summary>Reads a stored value as the type a getter asks for.</summary>
	static class Value
	{
		static bool IsNumber(object v) { return v is int || v is long || v is float || v is double; }
		public static bool Bool(object v) { return v is bool && (bool)v; }
		public static int Int(object v) { return IsNumber(v) ? Convert.ToInt32(v) : 0; }
		public static long Long(object v) { return IsNumber(v) ? Convert.ToInt64(v) : 0; }
		public static float Float(object v) { return IsNumber(v) ? Convert.ToSingle(v) : 0; }
		public static double Double(object v) { return IsNumber(v) ? Convert.ToDouble(v) : 0; }

		public static int[] IntArray(object v)
		{
			SFSArray a = v as SFSArray;
			return a == null ? v as int[] : a.values.ConvertAll(Int).ToArray();
		}

		public static string[] StringArray(object v)
		{
			SFSArray a = v as SFSArray;
			return a == null ? v as string[] : a.values.ConvertAll(x => x as string).ToArray();
		}
	}
}
