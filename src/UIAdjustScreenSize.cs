/*
 * On start keeps the screen awake, gives both cameras a 1.5 aspect (960 / 640), and takes their
 * orthographic size from the first Config/screen CSV row whose x and y equal the current
 * resolution.
 */
using UnityEngine;


public class UIAdjustScreenSize : MonoBehaviour {
	
	const int w = 960;
	const int h = 640;
	public Camera _camera;
	public Camera _TipCamera;

	void Start () 
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		_camera.aspect = 1.5f;
		_TipCamera.aspect = _camera.aspect;
		Vector2 currentSize = new Vector2( Screen.width, Screen.height);
		TextAsset cfgAsset = Resources.Load("Config/screen") as TextAsset;
		ScreenSizeInfo[] screenSizeInfos =  CsvImporter.Parser<ScreenSizeInfo>(cfgAsset.bytes);
		// If no row matches, both cameras keep their scene sizes.
		for(int i = 0; i < screenSizeInfos.Length ; i ++)
		{
			if( Screen.width == screenSizeInfos[i].x && Screen.height == screenSizeInfos[i].y)
			{
				_camera.orthographicSize = screenSizeInfos[i].size;
				_TipCamera.orthographicSize = screenSizeInfos[i].size;
				break;
			}
		}
		
	}
}
