// Stand-in for the Unity engine's WWW and WWWForm: real HTTP through HttpClient (a form is posted
// url-encoded, as Unity posts one without files), and file:// URLs read from disk, but for a package
// under EngineLoop.PackageFolder, which is the asset at its path in Resources/. The request runs in
// the background; a coroutine that yields the WWW resumes once it is done.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			m_Fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString());
		}
	}

	public sealed class WWW
	{
		static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task m_Task;
		byte[] m_Bytes = new byte[0];
		string m_Error;
		string m_Package;

		public WWW(string url) : this(url, null)
		{
		}

		public WWW(string url, WWWForm form)
		{
			m_Task = Task.Run(() => Fetch(url, form));
		}

		async Task Fetch(string url, WWWForm form)
		{
			try
			{
				if (url.StartsWith("file://", StringComparison.Ordinal))
				{
					string file = new Uri(url).LocalPath;
					string folder = EngineLoop.PackageFolder;
					if (folder != null && file.StartsWith(folder, StringComparison.Ordinal))
						m_Package = file.Substring(folder.Length, file.Length - folder.Length - Path.GetExtension(file).Length);
					else
						m_Bytes = File.ReadAllBytes(file);
					return;
				}
				HttpResponseMessage response = form == null
					? await s_Client.GetAsync(url)
					: await s_Client.PostAsync(url, new FormUrlEncodedContent(form.m_Fields));
				m_Bytes = await response.Content.ReadAsByteArrayAsync();
				if (!response.IsSuccessStatusCode)
					m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				m_Error = e.Message;
			}
		}

		public bool isDone { get { return m_Task.IsCompleted; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { return isDone ? m_Error : null; } }
		public byte[] bytes { get { return isDone ? m_Bytes : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		/// <summary>The number of bytes received.</summary>
		public int size { get { return bytes.Length; } }

		public AssetBundle assetBundle
		{
			get
			{
				if (!isDone || m_Error != null)
					return null;
				return new AssetBundle { m_MainAsset = m_Package != null ? Resources.Load(m_Package) : new TextAsset(m_Bytes) };
			}
		}
	}
}
