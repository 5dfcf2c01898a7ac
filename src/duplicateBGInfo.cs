/*
 * Runs the dungeon background: it places and animates the attack marker and hands city data to the
 * list child. Both are found under the "Panel" child by the names set in the inspector.
 * SetInfoComIn is the entry point that starts the marker animation and fills the list in one call.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// duplicate backgroung info.副本背景实例
/// </summary>
public class duplicateBGInfo : MonoBehaviour
{
    private Transform onself;

    [SerializeField]
    private string atk;
    [SerializeField]
    private string list;

    /// <summary>
    /// onself is set in Awake, so these lookups only work after Awake has run.
    /// </summary>
    private Transform GetChild( string _childName )
    {
        return onself.FindChild( "Panel" ).FindChild( _childName );
    }
    private void SetTextureAnimation( float _time )
    {
        Transform _atk = GetChild( atk );
        if( _atk == null )
        {
            Debug.LogError( "duplicateBGInfo/SetTextureAnimation()/_atk is null" );
            return;
        }

        textureAnimation _ta;

        // The animation component is added the first time only and reused after that.
        if( _atk.GetComponent<textureAnimation>() == null )
        {
            _ta = _atk.gameObject.AddComponent<textureAnimation>();
        }
        else
        {
            _ta = _atk.gameObject.GetComponent<textureAnimation>();
        }
        _ta.SetPlayTexture( _time );
    }

    public void SetAtkTexturePos( Vector3 _pos )
    {
        Transform _atk = GetChild( atk );
        if( _atk == null )
        {
            Debug.LogError( "duplicateBGInfo/SetAtkTexturePos()/_atk is null" );
            return;
        }
        _atk.GetComponent<UISprite>().enabled = true;
        Vector3 _vector3 = _pos;
        // The marker sits 32 units above the given position, with z set to -1.
        _vector3.y += 32;
        _vector3.z = -1;
        _atk.localPosition = _vector3;
    }

    private void SetListChengChi( int[] _status , int[] _dungenons , int _curfight, Dictionary<int,  string> masterMap )
    {
        Transform _atk = GetChild( list );
        if( _atk == null )
        {
            Debug.LogError( "duplicateBGInfo/SetListChengChi()/_atk is null" );
            return;
        }
        // The list child must carry a DuplicateChengList; only the child's presence is checked.
        DuplicateChengList _dcl = _atk.GetComponent<DuplicateChengList>();
        _dcl.InitChengList( _status , _dungenons , _curfight, masterMap );
    }

    public void SetInfoComIn( float _time , int[] _status , int[] _dungenons , int _curfight, Dictionary<int,  string> masterMap )
    {
        SetTextureAnimation( _time );       
        SetListChengChi( _status, _dungenons , _curfight, masterMap );
    }

    private void Awake()
    {
        onself = this.transform;
    }
}
