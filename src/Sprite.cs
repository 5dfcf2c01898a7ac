/*
 * Rebinds animation keyframes to a sprite group when the object starts. First each frame's
 * spriteName loses everything up to and including its first '_' ("hero_arm" becomes "arm"). Then,
 * for each clip, any keyframe whose sprite name matches a sub-component and a group frame of the
 * same name is set to that group frame.
 */
using UnityEngine;
using System;
using EasyMotion2D;

	[AddComponentMenu("EM/Sprite")]
	public class EMSprite : MonoBehaviour {
	
	[Serializable]
	public class CSprite
	{
		public EasyMotion2D.SpriteAnimationClip Clip;		
	}
	
	
	
	public EasyMotion2D.SpriteGroup group;
	public CSprite[] sprite;
	
		// Use this for initialization
		void Start () {
			RemoveStr();
		}
		/// <summary>
		/// 批量删除字符串
		/// </summary>
		void RemoveStr()
		{
			//遍历Frame
			for (int i = 0; i < group.frames.Length; i++) {
				
				int index = group.frames[i].spriteName.IndexOf("_");
				if(index != -1)
				{
					group.frames[i].spriteName = group.frames[i].spriteName.Remove(0,index+1);
				}		
			}
			
			Replace(sprite,group);
		}
		
		//替换组件帧
		void Replace(CSprite[] _sprite , SpriteGroup _group)
		{
			for (int i = 0; i < _sprite.Length; i++)
			{								
				for(int j = 0; j < _sprite[i].Clip.subComponents.Length;j++)
				{
					EasyMotion2D.SpriteAnimationComponent component = _sprite[i].Clip.subComponents[j];
					// Components with an empty name are skipped, so they keep their original
					// sprites.
					if(component.name == string.Empty)
						continue;
					
					for(int k = 0; k < _group.frames.Length; k++)
					{
						if(component.name == _group.frames[k].name)
						{							
							for(int l = 0; l < component.keyFrames.Length;l++)
							{	
								SpriteAnimationKeyFrame keyFrame = component.keyFrames[l];
								// Keyframes without a sprite are left unchanged.
								if(keyFrame.sprite == null)
									continue;
								
								if(keyFrame.sprite.name == _group.frames[k].name)
								{
									keyFrame.SetSprite(GetSprite(_group,_group.frames[k].name));
								}	
							}
						}
					}
				}
				
				
				
			}
		}			
	
	EasyMotion2D.Sprite GetSprite(SpriteGroup _group,string _name)
	{
		for(int i = 0; i < _group.frames.Length; i++)
		{
			if(_group.frames[i].name == _name)
			{
				return _group.frames[i];
			}
		}
		// Returns the first frame with that name; Replace only calls this after finding a match,
		// so it does not get null there.
		return null;
	}
}
