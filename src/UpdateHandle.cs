/*
 * Compares a remote manifest of resource files with local copies, downloads entries whose MD5
 * differs, then hands off to loginHandle.Login. Start shows rotating tips and runs StartUpdate.
 * StartUpdate fetches the remote hash of the manifest, re-downloads the manifest only when the
 * local copy differs, parses it into UpdateInfo records and queues the indexes of mismatched
 * entries in m_firstDownList. If bytes are pending, a prompt shows the size and routes its button
 * to this object; otherwise the status becomes notneedstart. Update then polls the single active
 * WWW each frame, writes finished files and moves failed or stalled entries to m_secondDownList
 * for one retry pass, while UpdateNext picks the next entry and m_status with m_curLoadPos tracks
 * progress.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.IO;

public class UpdateHandle : MonoBehaviour {

	public SdkInit.LoginType m_loginType;

	public static string m_md5ValuePath = "/md5.txt";
	public static string m_configFile = "update.txt";
	
	
	public LoginHandle loginHandle;
	
	public UISlider m_processbarDetail;
	public UISprite m_blinkDetail;
	public UILabel  m_labelDetail;
	
	public UISlider m_processbarTotal;
	public UISprite m_blinkTotal;
	public UILabel m_labelTotal;
	
	public UILabel m_labelTips;
	public UISprite m_spriteTips;
	
	public float m_tipsIntervalTime;
	public TextAsset m_tipsText;
	
	private WarmmingInfo[] _warmming;
	
	public float m_processLength;
	
	public float m_firstDownLoadTimeout;
	public float m_secondDownLoadTimeout;
	
	private int m_totalDownSize = 0;
	private int m_totalSize = 0;
	private int m_totalBeDownSize = 0;
	
	/// <summary>
	/// This counts consecutive frames in which total progress did not change, not seconds.
	/// </summary>
	private int m_curTimeout = 0;
	
	public enum UpdateStatus
	{
		notyetstart,
		updating,
		secondupdate,
		end,
		loading,
		notneedstart
	}
	
	private UpdateStatus m_status = UpdateStatus.notyetstart;
	
	/// <summary>
	/// Holds one manifest entry; www is non-null only while that entry is the one being downloaded.
	/// </summary>
	public class UpdateInfo
	{
		public string name;
		public string path;
		public string md5;
		public int size;
		
		public WWW www;
	}
	
	private List<UpdateInfo> m_updateInfoList = new List<UpdateInfo>();
	private Dictionary<int, WarmmingInfo> warmming = new Dictionary<int, WarmmingInfo>();
	private List<int> m_firstDownList = new List<int>();
	private List<int> m_secondDownList = new List<int>();
	private int m_curLoadPos = -1;
	
	private static Dictionary<string, int> si;
	
	public static bool update_fin = false;
	
	private IEnumerator Start()
	{
		SdkInit.SendClientRecord(SdkInit.RecordStep.UpdateBegin);
		
		m_labelTotal.text = "总进度：0%";
		m_labelDetail.text = "正在检验游戏版本！";
		
		InitTips();
		StartCoroutine(StartUpdate());
		
		yield break;
	}
	
	private IEnumerator StartUpdate()
	{

		Debug.Log(UpdateSystem.GetFileSystemPath(string.Empty));
		
		Debug.Log(UpdateSystem.GetAssetBundlePath(string.Empty));
		
		
		yield return StartCoroutine(VarifyConfigFile());
		
		ParseConfigFile();
		
		
		
		m_totalBeDownSize = GetTotalUpdateFileSize();
		
		if(m_totalBeDownSize > 0) {
			GameObject objRes = Resources.Load("UI/Login/NeedDownTips") as GameObject;
			GameObject objInst = Instantiate(objRes) as GameObject;
			objInst.name = objRes.name;
			objInst.transform.parent = transform;
			objInst.transform.localPosition = objRes.transform.localPosition;
			objInst.transform.localScale = objRes.transform.localScale;
			// Its button starts the download here.
			objInst.transform.GetComponentInChildren<UIButtonMessage>().target = gameObject;
			
			// The pending total is divided by 1000 and shown with "MB", with a floor of 0.1: 2500
			// shows "2.5MB", and 40 shows "0.1MB".
			float nd = (float)m_totalBeDownSize / 1000.0f;
			nd = (nd > 0.1f) ? nd : 0.1f;
			objInst.transform.FindChild("Tips2").GetComponent<UILabel>().text = "本次更新: " + nd.ToString("F1") + "MB";
		} else {
			// Update picks up this status on the next frame and goes straight to OnUpdateFinish.
			m_status = UpdateStatus.notneedstart;
		}
	}

	private void InitTips()
	{
		_warmming = CsvImporter.Parser<WarmmingInfo>(m_tipsText.bytes);
		foreach (WarmmingInfo info in _warmming)
		{
			// When ids repeat, the first row with that id wins.
			if (warmming.ContainsKey(info.id)) continue;
			warmming.Add(info.id, info);
		}
		
		StartCoroutine(ShowTips());
	}
	
	/// <summary>
	/// This shows one random tip, prefixed with an NGUI colour code, then restarts itself every
	/// m_tipsIntervalTime seconds for as long as the object lives.
	/// </summary>
	private IEnumerator ShowTips()
	{
		WarmmingInfo[] infos = _warmming;
		int count = infos.Length;
		int index = Random.Range(0, count);
		m_spriteTips.enabled = true;
		m_labelTips.text = "[228B22]" + infos[index].tex;
		
		yield return new WaitForSeconds(m_tipsIntervalTime);
		
		StartCoroutine(ShowTips());
	}
	
	private void Update()
	{
		if(m_status == UpdateStatus.updating || m_status == UpdateStatus.secondupdate) {
			if(m_updateInfoList[m_curLoadPos].www != null) {
				
				UpdateInfo info = m_updateInfoList[m_curLoadPos];
				m_labelDetail.text = "正在更新：" + info.name + "... " + info.www.progress.ToString("p1");
				
				m_processbarDetail.sliderValue = info.www.progress;
				
				// Bytes already done plus the current file's share go over the pending total. With
				// 1000 pending, 400 done and a 200-byte file at 50%, this gives (100 + 400) / 1000
				// = 0.5.
				float total = (info.www.progress * info.size + m_totalDownSize) / m_totalBeDownSize;
				m_labelTotal.text = "总进度："+ total.ToString("p1");
				if(m_processbarTotal.sliderValue != total) {
					m_processbarTotal.sliderValue = total;
					m_curTimeout = 0;
				} else {
					m_curTimeout++;
				}
				
				// A clean request that is done is written and removed from the head of whichever
				// list is active. A stall beyond m_firstDownLoadTimeout frames is treated like an
				// error.
				if(info.www.error == null || info.www.error == string.Empty) {
					if(info.www.isDone) {
						StartCoroutine(WriteStreamToFile(UpdateSystem.GetFileSystemPath(info.path), info.www.bytes));
						m_totalDownSize += info.size;
						info.www = null;
						if(m_status == UpdateStatus.updating) {
							// RemoveAt(0) is correct because UpdateNext always takes m_curLoadPos
							// from the head of the active list.
							m_firstDownList.RemoveAt(0);
						} else if(m_status == UpdateStatus.secondupdate) {
							m_secondDownList.RemoveAt(0);
						}
						UpdateNext();
					} else if(m_curTimeout > m_firstDownLoadTimeout){
						info.www = null;
						m_curTimeout = 0;
						if(m_status != UpdateStatus.secondupdate) {
							m_firstDownList.RemoveAt(0);
							if(m_secondDownList.Contains(m_curLoadPos) == false) {
								m_secondDownList.Add(m_curLoadPos);
							}
							UpdateNext();
						} else {
							// During the retry pass the entry stays in m_secondDownList, so the
							// end branch counts it as a failed file.
							m_status = UpdateStatus.end;
						}
					}
				} else {
					info.www = null;
					m_curTimeout = 0;
					if(m_status != UpdateStatus.secondupdate) {
						m_firstDownList.RemoveAt(0);
						if(m_secondDownList.Contains(m_curLoadPos) == false) {
							m_secondDownList.Add(m_curLoadPos);
						}
						UpdateNext();
					} else {
						m_status = UpdateStatus.end;
					}
				}
			}
		} else if(m_status == UpdateStatus.end) {
			// The end state is checked every frame, but on success OnUpdateFinish switches to
			// loading, so login starts only once; on failure the error text just stays up.
			if(m_secondDownList.Count == 0) {
				m_labelDetail.text = "更新完成";
				m_labelTotal.text = "更新完成，正在初始化登陆！";
				
				// 更新进度条
				m_processbarDetail.sliderValue = 1;
				m_processbarTotal.sliderValue = 1;
				
				OnUpdateFinish();
				
				
			} else {
				m_labelDetail.text = "[ff2222]有" + m_secondDownList.Count + "个资源文件更新失败！";
				m_labelTotal.text = "[ff2222]更新未完成，请重新进入游戏后继续更新操作！";
			}
		}
		else if (m_status == UpdateStatus.notneedstart)
		{
			m_labelDetail.text = "版本校验成功...";
			m_labelTotal.text = "没有资源需要更新，正在进入游戏！";
				
			// 更新进度条
			m_processbarDetail.sliderValue = 1;
			m_processbarTotal.sliderValue = 1;
			OnUpdateFinish();
		}
	}
	
	/// <summary>
	/// The work finishes before StartCoroutine returns, since there is no yield before the write.
	/// The directory is everything before the last '/', so the path must contain one.
	/// </summary>
	private IEnumerator WriteStreamToFile(string path, byte[] stream)
	{
		string dir = path.Substring(0, path.LastIndexOf('/'));
		
		Directory.CreateDirectory(dir);
		FileStream fs = new FileStream(path, FileMode.Create);
		
		fs.Write(stream, 0, stream.Length);
		
		fs.Close();
		yield break;
	}
	
	/// <summary>
	/// Returns 32 lowercase hex characters. Any exception, such as a missing file, yields "file
	/// exception", which never equals a hash, so a missing local file always counts as changed.
	/// </summary>
	public static string GetMD5HashFromFile(string fileName)
	{
		try
		{
			FileStream file = new FileStream(fileName, System.IO.FileMode.Open);
			MD5 md5 = new MD5CryptoServiceProvider();
			byte[] retVal = md5.ComputeHash(file);
			file.Close();
			
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < retVal.Length; i++)
			{
				sb.Append(retVal[i].ToString("x2"));
			}
			return sb.ToString();
		}
		catch (System.Exception ex)
		{
			return "file exception";
		}
	}
	
	public static bool WriteLocalFile(string path, byte[] data)
	{
		string file_path = UpdateSystem.GetFileSystemPath(path);
		
		string dir = file_path.Substring(0, file_path.LastIndexOf('/'));
		
		Directory.CreateDirectory(dir);
		FileStream fs = new FileStream(file_path, FileMode.Create);
		
		fs.Write(data, 0, data.Length);
		
		fs.Close();
		
		return true;
	}
	
	/// <summary>
	/// The remote md5 text is compared with the hash of the local manifest; only on a mismatch is
	/// the manifest fetched again and overwritten.
	/// </summary>
	private IEnumerator VarifyConfigFile()
	{
		WWW www = new WWW(SdkInit.g_updateServer + m_md5ValuePath);
		yield return www;
		string wwwMd5 = System.Text.Encoding.Default.GetString(www.bytes);
		if (!checkLocalMd5Match(wwwMd5))
		{
			m_labelDetail.text = "正在准备配置文件...";
			
			www = new WWW(UpdateSystem.GetRemotePath(m_configFile));
			yield return www;
			
			// 写入配置文件
			WriteLocalFile(m_configFile, www.bytes);
		}
	}
	
	public static bool checkLocalMd5Match(string newmd5)
	{
		string path = UpdateSystem.GetFileSystemPath(m_configFile);
		
		string md5 = GetMD5HashFromFile(path);
		md5 = md5.ToUpper();
		// Both sides are upper-cased, so hex case from the server does not matter.
		string remote = newmd5.ToUpper();
		
		Debug.Log("new: " + remote + ", old: " + md5);
		
		if (md5 == remote)
		{
			return true;
		}
		
		
		return false;
	}
	
	/// <summary>
	/// Lines have the form "key:value". A "name" line opens a new record, and "path", "md5" and
	/// "size" fill in the latest one. Lines that do not split into exactly two parts, unknown keys,
	/// and keys that come before any name are ignored. For example, "name: a" followed by "size:
	/// 120" gives one entry of size 120.
	/// </summary>
	private void ParseConfigFile()
	{
		m_updateInfoList.Clear();
		
		FileStream fs = new FileStream(UpdateSystem.GetFileSystemPath(m_configFile), System.IO.FileMode.Open);
		
		
		StreamReader sr = new StreamReader(fs);
		
		string line = string.Empty;
		UpdateInfo curInfo = null;
		while((line = sr.ReadLine()) != null) {
			line = line.Trim();
			if(line == string.Empty) {
				
			} else {
				string[] strs = line.Split(':');
				if(strs.Length == 2) {
					string key = strs[0].Trim();
					string value = strs[1].Trim();
					switch(key) {
					case "name":
						curInfo = new UpdateInfo();
						curInfo.name = value;
						m_updateInfoList.Add(curInfo);
						break;
						
					case "path":
						if(curInfo != null) {
							curInfo.path = value;
						}
						break;
						
					case "md5":
						if(curInfo != null) {
							curInfo.md5 = value;
						}
						break;
						
					case "size":
						if(curInfo != null) {
							curInfo.size = System.Convert.ToInt32(value);
							m_totalSize += curInfo.size;
						}
						break;
						
					default:
						
						break;
					}
				}
			}
		}
		
		sr.Close();
		
		fs.Close();
		
	}
	
	private int GetTotalUpdateFileSize()
	{
		int total = 0;
		
		for(int i = 0; i < m_updateInfoList.Count; ++i) {
			UpdateInfo info = m_updateInfoList[i];
			
			// Entries whose path resolves outside the local file-system root are never hashed or
			// queued.
			if(!IsInFileSystem(info.path)) {
				continue;
			}
			
			string md5 = GetMD5HashFromFile(UpdateSystem.GetFileSystemPath(info.path));
			if(md5.ToUpper() != info.md5.ToUpper()) {
				
				total += info.size;
				// This stores the manifest index, not the entry itself, so both queues point back
				// into m_updateInfoList.
				m_firstDownList.Add(i);
			}
		}
		
		return total;
	}
	
	/// <summary>
	/// Both paths are made absolute with forward slashes, and the entry counts only if it lies
	/// under the root directory. A path such as "../x" that climbs out gives false, and so does any
	/// path error.
	/// </summary>
	private static bool IsInFileSystem(string path)
	{
		try
		{
			string root = System.IO.Path.GetFullPath(UpdateSystem.GetFileSystemPath(string.Empty)).TrimEnd('/', '\\') + "/";
			string full = System.IO.Path.GetFullPath(UpdateSystem.GetFileSystemPath(path)).Replace('\\', '/');
			return full.StartsWith(root.Replace('\\', '/'), System.StringComparison.Ordinal);
		}
		catch (System.Exception)
		{
			return false;
		}
	}
	
	private void UpdateNext()
	{
		// Once the retry pass has started, the first list is no longer consulted. When both lists
		// are empty, the status moves to end.
		if(m_status != UpdateStatus.secondupdate && m_firstDownList.Count > 0) {
			m_curLoadPos = m_firstDownList[0];
			UpdateInfo info = m_updateInfoList[m_curLoadPos];
			string path = UpdateSystem.GetRemotePath(info.path);
			
			info.www = new WWW(path);
			m_status = UpdateStatus.updating;
		} else if(m_secondDownList.Count > 0) {
			m_curLoadPos = m_secondDownList[0];
			UpdateInfo info = m_updateInfoList[m_curLoadPos];
			
			info.www = new WWW(UpdateSystem.GetRemotePath(info.path));
			m_status = UpdateStatus.secondupdate;
		} else {
			m_status = UpdateStatus.end;
		}
	}

	private void OnUpdateFinish()
	{
		SdkInit.SendClientRecord(SdkInit.RecordStep.UpdateEnd);
		m_status = UpdateStatus.loading;
		loginHandle.Login();
	}

	private void LateUpdate()
	{
		// On the v91 login type the SDK's exit call is used. Otherwise a confirm box is given this
		// transform and the handler names OnCancelResponse and OnYes, and OnCancelResponse exits
		// the game.
		if(Input.GetKeyUp(KeyCode.Escape)) {
			if(SdkInit.g_loginType == SdkInit.LoginType.v91)
				SdkInit.CallAndroidSdkObjFun("exitGame");
			else 
				UIManager.ConfirmMessageBox(transform, "确定要退出游戏吗？", "OnCancelResponse", "OnYes");
		}
	}
	
	public void OnCancelResponse()
	{
		_System.Exit();
	}
	
	private void CheckSumFile()
	{
	}
	
	/// <summary>
	/// This is the entry point for the button in the size prompt, and it starts the first download.
	/// </summary>
	public void BeginUpdate()
	{
		UpdateNext();
	}
	
	public void OnLoginSuccess()
	{
		m_labelDetail.text = "登陆成功";
		m_labelTotal.text = "登陆成功，正在进入游戏！";
	}
}
