/*
 * Loads asset bundles through WWW coroutines from a fixed external storage directory and caches
 * each bundle and its main asset in static dictionaries keyed by relative path. One pair of
 * dictionaries holds disposable entries, the other permanent ones. Load runs at most one load at a
 * time for a given path by using the g_pathLock flags. Callers run Load to completion, then read
 * the asset with GetLoadResult. DestroyResource and Unload release only the disposable entries;
 * InternalRes separately reference-counts assets from Resources.Load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UpdateSystem : MonoBehaviour {
	
	/// <summary>
	/// Loads its asset once at construction. Each read of res adds one reference, and each
	/// DestoryRes call removes one. When the count falls to zero or below, the entry is removed
	/// from g_pathMapInternalRes by its path.
	/// </summary>
	public class InternalRes
	{
		public string path;
		private Object _res;
		public int reference;
		public InternalRes(string _path)
		{
			path = _path;
			_res = Resources.Load(_path);
			reference = 0;
		}             
		
		public Object res
		{
			get {
				reference++;
				return _res;
			}
		}
		
		public void DestoryRes()
		{
			reference--;
			if(reference <= 0) {
				g_pathMapInternalRes.Remove(path);
			}
		}
	}
	
	public class UpdateInfo
	{
		public string name;
		public string path;
		
		public string[] removeScrpits = null;
		public string[] addScripts = null;
	}
	
	public static Dictionary<string, UpdateInfo> g_pathMapInfo = new Dictionary<string, UpdateInfo>();
	public static Dictionary<string, UnityEngine.AssetBundle> g_pathMapBundle = new Dictionary<string, UnityEngine.AssetBundle>();
	public static Dictionary<string, UnityEngine.Object> g_pathMapObject = new Dictionary<string, UnityEngine.Object>();
	
	/// <summary>
	/// These maps are filled only by Load with beDestory false, and DestroyResource never clears
	/// them.
	/// </summary>
	public static Dictionary<string, UnityEngine.AssetBundle> g_pathMapBundlePermanent = new Dictionary<string, UnityEngine.AssetBundle>();
	public static Dictionary<string, UnityEngine.Object> g_pathMapObjectPerment = new Dictionary<string, UnityEngine.Object>();
	
	public static Dictionary<string, InternalRes> g_pathMapInternalRes = new Dictionary<string, InternalRes>();
	
	/// <summary>
	/// A path's flag is true while a Load for that path is running.
	/// </summary>
	public static Dictionary<string, bool> g_pathLock = new Dictionary<string, bool>();
	
	/// <summary>
	/// The disposable cache is checked before the permanent one. Null means Load has not finished
	/// or its download failed.
	/// </summary>
	public static UnityEngine.Object GetLoadResult(string path)
	{
		if(g_pathMapObject.ContainsKey(path)) {
			return g_pathMapObject[path];
		}
		if (g_pathMapObjectPerment.ContainsKey(path)) {
			return g_pathMapObjectPerment[path];
		}
		
		return null;
	}
	
	public static string GetRemotePath(string path)
	{
		// Leading slashes are trimmed, so "/ui/a" becomes server + "/ui/a".
		return SdkInit.g_updateServer + "/" + path.TrimStart(new char[]{'/'});
	}
	
	public static string GetAssetBundlePath(string path)
	{
		// external
		string fileName = string.Empty;
		string dirName = string.Empty;
		// Example: "ui/main menu" gives dirName "ui" and fileName "/main menu", which keeps the
		// slash. That produces ".../selsaren/ui/main_menu.unity3d", while "hero" produces
		// ".../selsaren/hero.unity3d".
		if (path != null && path.LastIndexOf('/') != -1) {
			dirName = path.Substring(0, path.LastIndexOf('/'));
			fileName = path.Substring(path.LastIndexOf('/'));
		} else {
			fileName = path;
			dirName = string.Empty;
		}
		fileName = fileName.Replace(' ', '_');
		string strRet = string.Empty;
		strRet = "file:///mnt/sdcard/selsaren/" + dirName + fileName + ".unity3d";
		return strRet;
	}
	
	public static string GetFileSystemPath(string path)
	{
		string str = string.Empty;

		str = "/mnt/sdcard/selsaren/" + path;
		
		return str;
	}
	
	/// <summary>
	/// Load the specified resource from an external asset bundle.
	/// </summary>
	/// <param name='path'>
	/// Path. The relative path of game art resources.
	/// </param>
	/// <param name='beDestory'>
	/// the resource may be destory by RemoveUnusesAssets(), otherwish not.
	/// </param>
	public static IEnumerator Load(string path, bool beDestory = true)
	{
		// The body runs at most once, because the assignment adds the key.
		while(!g_pathLock.ContainsKey(path)) {
			g_pathLock[path] = false;
		}
		
		// A second Load of the same path waits here, so it later finds the cached bundle instead
		// of downloading it again.
		while(g_pathLock[path] == true) {
			yield return new WaitForFixedUpdate();
		}
		
		g_pathLock[path] = true;
		
		// On a cache hit, the object map is filled from the bundle's main asset if that entry is
		// missing.
		if(g_pathMapBundle.ContainsKey(path)) {
			if(!g_pathMapObject.ContainsKey(path)) {
				g_pathMapObject[path] = g_pathMapBundle[path].mainAsset;
			}
			g_pathLock[path] = false;
			yield break;
		}
		
		if (g_pathMapBundlePermanent.ContainsKey(path)) {
			if (!g_pathMapObjectPerment.ContainsKey(path)) {
				g_pathMapObjectPerment[path] = g_pathMapBundlePermanent[path].mainAsset;
			}
			g_pathLock[path] = false;
			yield break;
		}
			string loadPath = GetAssetBundlePath(path);
			
			WWW www = new WWW(loadPath);
			
			yield return www;
			
			// On a download error, the lock is released and the maps stay unchanged.
			if(www.error != null && www.error != string.Empty) {
				g_pathLock[path] = false;
				yield break;
			}
			
			AssetBundle bundle = www.assetBundle;
			
			// beDestory decides whether the result goes into the disposable pair or the permanent
			// pair.
			if(beDestory) {
				g_pathMapObject[path] = bundle.mainAsset;
				g_pathMapBundle[path] = bundle;
			} else {
				g_pathMapBundlePermanent[path] = bundle;
				g_pathMapObjectPerment[path] = bundle.mainAsset;
			}
		
		g_pathLock[path] = false;
	}
	
	/// <summary>
	/// Loads and instantiate the game object.
	/// </summary>
	/// <param name='path'>
	/// Path.
	/// </param>
	/// <param name='intObj'>
	/// Int object. Its first slot receives the instatiated GameObject if not null.
	/// </param>
	public static IEnumerator LoadAndInstGameObject(string path, Object[] intObj = null)
	{
		// Only the disposable bundle cache is consulted, and g_pathLock is not used. A new bundle
		// is cached, but its main asset is not. On a download error, intObj stays untouched.
		AssetBundle bundle = null;
		
		if(g_pathMapBundle.ContainsKey(path)) {
			bundle = g_pathMapBundle[path];
		} else {
			string loadPath = GetAssetBundlePath(path);
			
			Debug.Log(loadPath);
			
			WWW www = new WWW(loadPath);
			
			yield return www;
			
			if(www.error != null && www.error != string.Empty) {
				yield break;
			}
			
			bundle = www.assetBundle;
			
			g_pathMapBundle[path] = bundle;
		}
		
		// The main asset must be a GameObject. The copy takes its name, local position and scale.
		GameObject resObj = bundle.mainAsset as GameObject;
		GameObject obj = Instantiate(resObj) as GameObject;
		obj.name = resObj.name;
		
		obj.transform.localPosition = resObj.transform.localPosition;
		obj.transform.localScale = resObj.transform.localScale;
		
		if(intObj != null) {
			intObj[0] = obj;
		}
	}
	
	/// <summary>
	/// Every disposable bundle is unloaded together with its loaded objects, and cached main assets
	/// are destroyed, skipping null entries. Finally, unused Resources assets are released.
	/// </summary>
	public static void DestroyResource()
	{
		foreach(KeyValuePair<string, AssetBundle> pair in g_pathMapBundle) {
			Debug.Log("unload bundle " + pair.Key);
			pair.Value.Unload(true);
			Destroy(pair.Value);
		}
		g_pathMapBundle.Clear();
		
		foreach(KeyValuePair<string, Object> pair in g_pathMapObject) {
			if (pair.Value == null) {
				continue;	
			}
			DestroyImmediate(pair.Value, true);
		}
		g_pathMapObject.Clear();
		
		g_pathMapInternalRes.Clear();
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// The path must be in both disposable maps, or the Dictionary indexer throws
	/// KeyNotFoundException. The mode argument is passed to AssetBundle.Unload, where true also
	/// unloads the objects loaded from the bundle.
	/// </summary>
	public static void Unload(string path, bool mode)
	{
		DestroyImmediate(g_pathMapObject[path], true);
		g_pathMapObject.Remove(path);
		
		g_pathMapBundle[path].Unload(mode);
		g_pathMapBundle.Remove(path);
	}
	
	public static bool IsExternal()
	{
		return true;
	}
}
