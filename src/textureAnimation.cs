/*
 * Animates a UISprite by cycling through every atlas sprite whose name contains the current
 * sprite's prefix up to and including its first underscore. SetPlayTexture builds that frame list
 * and restarts playback. Play shows one frame per interval, wraps to the first frame, and restarts
 * itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class textureAnimation : MonoBehaviour 
{
	/// <summary>
	/// Kept across restarts, which is why Play wraps it when a new, shorter frame list arrives.
	/// </summary>
	private int count = 0;
	
    IEnumerator Play(ArrayList _PlayName, float _time)
    {
        yield return new WaitForSeconds(_time);
        // An empty frame list or a missing UISprite ends the loop.
        if (_PlayName.Count > 0)
        {
            UISprite _UISprite = transform.GetComponent<UISprite>();
            if (_UISprite != null)
            {
                if (count >= _PlayName.Count)
                {
                    count = 0;
                }
                _UISprite.spriteName = _PlayName[count].ToString();
                if (count < _PlayName.Count - 1)
                {
                    count++;
                }
                else
                {
                    count = 0;
                }
                StartCoroutine(Play(_PlayName, _time));
            }
        }
        
    }
    public void SetPlayTexture(float _time)
    {

        UISprite _UISprite = transform.GetComponent<UISprite>();
        if (_UISprite == null)
        {
            Debug.LogError("textureAnimation /SetPlayTexture()/ UISprite is null");
            return;
        }
        string _headName = GetPlayName(_UISprite.spriteName);

        // Frames follow atlas order. Example: "fire_01" gives the prefix "fire_" and collects
        // "fire_01", "fire_02" and so on.
        List<UIAtlas.Sprite> _list = _UISprite.atlas.spriteList;
        ArrayList _PlayName = new ArrayList();
        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i].name.Contains(_headName))
            {
                _PlayName.Add(_list[i].name);
            }
        }

        StopAllCoroutines();
       StartCoroutine(Play(_PlayName, _time));
    }

    private string GetPlayName(string _name)
    {
        int _index = _name.IndexOf("_");
        if (_index == -1)
            return string.Empty;
        return _name.Substring(0, _index + 1);
    }
}
