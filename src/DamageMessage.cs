/*
 * Shows a floating damage or healing number built from atlas sprites, one child per character,
 * centered on this object. Start schedules self-destruction, which happens only once SetText has
 * marked the object. Text containing '-' uses the "p" sprites, and any other text uses the "a"
 * sprites and plays a miss or recover sound. SetAhpa then sets the glyphs' alpha in 0.01-second
 * steps.
 */
using UnityEngine;
using System.Collections;

public class DamageMessage : MonoBehaviour {

    public bool isTrue = false;
	public UIAtlas atlas = null;	
	public float lifeTime = 1;
	// Use this for initialization
	public void Start () {        
		// DestroySelf runs after lifeTime seconds but destroys only if SetText has set isTrue by
		// then.
		Invoke ("DestroySelf",lifeTime);		
	}
    public void DestroySelf()
    {
        if (isTrue == true)
        {
            Destroy(gameObject);
            isTrue = false;
        }
    }
    /// <summary>
    /// 设置文本
    /// </summary>
	public void SetText(string _text,bool _isAtlas,bool isPlay)
	{
        isTrue = true;
		// The _isAtlas argument is ignored; sprite mode is always used.
		CreateSprite(_text,true,isPlay);		
	}
	/// <summary>
	/// 创建小图片
	/// </summary>
	private void CreateSprite(string _name,bool isAtlas,bool isPlay)
	{
        string nas = "";
        int i = 0;
        float _currentX = 0.1f;
        Vector3 pos = Vector3.zero;

		if(isAtlas)
        {
            string _head = "p";
            switch (GetDamgeType(_name))
            {
                case DamageType.plus:
                    _head = "a";
                    // A lone "M" or "D" plays the miss sound; any other text without '-' plays the
                    // recover sound.
                    if (_name == "M" || _name == "D")
                    {
                        _System.music_manager.Play_effect(music_name.miss, 0.3f);
                    }
                    else
                    {
                        _System.music_manager.Play_effect(music_name.recover, 0.3f);
                    }
                    break;
                case DamageType.minus:
                    _head = "p";
                    break;
            }
            float _x = 0;
            for (i = 0; i < _name.Length; i++)
            {
                nas = _name.Substring(i, 1);
                // Each character is looked up as head + character, for example "p5". Characters
                // with no such sprite are skipped and leave no gap.
                foreach (string n in atlas.GetListOfSprites())
                {
                    if (_name.IndexOf(nas) != -1 && n == _head + nas)
                    {
                        //创建对象
                        GameObject gameObjeect = new GameObject();
                        gameObjeect.layer = 8;
                        //挂载组件
                        UISprite _tempObj = gameObjeect.AddComponent<UISprite>();
                        _tempObj.atlas = atlas;
                        _tempObj.spriteName = n;
                        //加入文字管理
                        gameObjeect.name = nas;
                        //分配父类
                        gameObjeect.transform.parent = transform;
                        //位置和大小的信息
                        Vector3 Scale = Vector3.one;
                        Scale.x = _tempObj.sprite.outer.width;
                        Scale.y = _tempObj.sprite.outer.height;

                        gameObjeect.transform.localScale = Scale;

                        _tempObj.pivot = UIWidget.Pivot.Left;

                        // Only the single-letter text "D" is moved 100 units down.
                        if (_name == "D")
                        {
                            pos.y -= 100;
                        }

                        gameObjeect.transform.localPosition = pos;
                        // _x collects the negative total width, and pos.x moves right by each
                        // glyph's width.
                        _x -= Scale.x;
					    pos.x += Scale.x;
					    break;
				    }			
			    }			
		    }

		    int count = transform.childCount;
		    // Shifting every child by half the total width centers the row: widths 20 and 30 give
		    // positions 0 and 20, total 50, and after the -25 shift they sit at -25 and -5.
		    for(int i2 = 0; i2 < count; i2++)
		    {
			    Transform tran = transform.GetChild(i2);
			
			    pos = tran.localPosition;
			    tran.localPosition = new Vector3(pos.x + _x / 2,pos.y,pos.z);		
			
		    }
        }
        else
        {
            
        }

		StartCoroutine(SetAhpa(new Color(1,1,1,1),isAtlas));
	}

    /// <summary>
    /// 判断血包的符号
    /// </summary>
    private DamageType GetDamgeType(string _text)
    {
        for (int i = 0; i < _text.Length; i++)
        {
            if (_text.Substring(i, 1)== "-")
            {
                return DamageType.minus;
            }
        }
        return DamageType.plus;
    }
	
	IEnumerator SetSkillName()
	{		
		yield return new WaitForSeconds(1);				
		
	}
	/// <summary>
	///  设置对象的不透明度
	/// </summary> 
	IEnumerator SetAhpa(Color _color, bool isAtlas)
	{
		// Every child must carry a UISprite in atlas mode. Starting from alpha 1 as CreateSprite
		// does, one step gives 1.02 and no further step is scheduled.
		yield return new WaitForSeconds(0.01f);
		int index = transform.GetChildCount();
		int i = 0;
		
		float _apha = _color.a;
		_apha+=0.02f;
		
		if(isAtlas)
		{
			while(i < index)
			{
				transform.GetChild(i).GetComponent<UISprite>().color = new Color(_color.r,_color.g,_color.b,_apha);
				i++;
			}
		}
		else
		{
			
			transform.FindChild("SkillName").GetComponent<UILabel>().color = new Color(_color.r,_color.g,_color.b,_apha);
		}
		
		if(_apha <1)
		{
            // Each step starts a new coroutine with the raised alpha instead of looping.
            StartCoroutine(SetAhpa(new Color(_color.r, _color.g, _color.b, _apha), isAtlas));
		}
	}
}
