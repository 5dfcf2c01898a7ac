/*
 * Handles pointer input on the cells of a formation screen through NGUI's OnPress, OnDrag and
 * OnDrop messages. Each cell is tagged either as a general-list entry (genera) or as a battle slot
 * (buzhen). A press selects the character it shows, and a drag hands the cell's sprite to the
 * shared DragTextrue. A drop calls Exchange with the cell where the drag began, and Exchange
 * places a general into a slot, swaps or moves between slots, or clears a slot, updating
 * Buzhen_List and the "inwar" markers on general rows. After a change, the manager's speed is
 * recomputed at the end of the frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;


public class BuZhenClick : MonoBehaviour {

	/// <summary>
	/// Shared drag visual: GetStartTran gives the cell the drag began on, the overload with
	/// arguments shows a sprite, and the argument-free overload is called on release.
	/// </summary>
	public DragTextrue drag;
	/// <summary>
	/// Name of the child that holds the head sprite, searched in OnDrag; the value "-1" marks an
	/// empty battle slot in SetGenToBat, SetBatToBat and InitBatInfo.
	/// </summary>
	public string Tex;

    /// <summary>
    /// Set to -1 when a slot is cleared; InitBatInfo and SetGenToBat compare it with 0, and
    /// InitBatInfo also uses it as the name of a general row.
    /// </summary>
    public int RoleId = -1;
    /// <summary>
    /// Static, so it is shared by every cell: OnDrag on any cell acts only while some press is
    /// held.
    /// </summary>
    static bool mIsDragging;

    [SerializeField]
    BuZhenManager.ListType type = BuZhenManager.ListType.buzhen;

    public void SetListType(BuZhenManager.ListType _type)
    {
        type = _type;
    }

    /// <summary>
    /// Calls made through a BuZhenClick reference, as in InitBatInfo, resolve to this method rather
    /// than to object.GetType.
    /// </summary>
    public BuZhenManager.ListType GetType()
    {
        return type;
    }

    void OnDrop()
    {
        // This cell is the drop target, and the drag's start cell is the source.
        Exchange(drag.GetStartTran(), this.transform);
    }

	void OnPress(bool isPressed)
	{
		mIsDragging = isPressed;
        // Both press and release run OnClick, so the character under the pointer is selected each
        // time.
        OnClick();
       
        if (!isPressed)
        {
          
            // Only release makes the argument-free SetAtlas call.
            SetGenBat();
            

        }
	}
    
    void SetGenBat()
    {

        drag.SetAtlas();
            
    }
	
    public void OnClick()
    {
        BuZhenManager fm = UISystemManager.uiManager.gdUI.transform.FindChild("BuZhen_UI").GetComponent<BuZhenManager>();
        switch (type)
        {
            case BuZhenManager.ListType.genera:
                // A general cell sits under its row, and the row's name is the key passed to
                // SetChoosePos.
                string gname = this.transform.parent.name;

                fm.SetChoosePos(gname);
                break;

            case BuZhenManager.ListType.buzhen:
                // In a battle slot, the first child is the placed head, whose name is the key; an
                // empty slot selects nothing.
                if (this.transform.GetChildCount() > 0)
                {
                    string _name = this.transform.GetChild(0).name;

                    fm.SetChoosePos(_name);
                }
                break;
        }
    }

    void OnDrag()
    {
        if (mIsDragging)
        {
            switch (type)
            {
                case BuZhenManager.ListType.buzhen:
                    
                    Transform head = this.transform.FindChild(Tex);
                    // If no child is named Tex, as after a slot has been cleared to "-1", nothing
                    // is dragged.
                    if (head == null)
                    {
                        return;
                    }

                    UISprite s = head.GetComponent<UISprite>();

                    drag.SetAtlas(this.transform, s.atlas, s.sprite.name);

                    break;

                case BuZhenManager.ListType.genera:

                    // A general whose row already shows the inwar marker cannot be dragged;
                    // otherwise the drag starts from the row, not from the cell.
                    if (!this.transform.parent.FindChild("inwar").GetComponent<UISprite>().enabled)
                    {
                        UISprite s_ = this.transform.FindChild(Tex).GetComponent<UISprite>();
                        drag.SetAtlas(this.transform.parent, s_.atlas, s_.sprite.name);
                        
                    }

                    break;
            }
        }
    }

    void Exchange(Transform _strar, Transform _end)
    {
        if (_strar == null || _end == null)
        {
            return;
        }

        // When the start has a child named head, that child is used instead, so its BuZhenClick
        // type decides the case and its parent holds the inwar marker.
        if (_strar.FindChild("head"))
        {
            _strar = _strar.FindChild("head");
        }

        // genera to buzhen places a general, buzhen to genera or plance clears the source slot,
        // buzhen to buzhen swaps or moves, and genera to genera does nothing.
        switch (_strar.GetComponent<BuZhenClick>().type)
        {
            case BuZhenManager.ListType.genera:

                switch (_end.GetComponent<BuZhenClick>().type)
                {
                    case BuZhenManager.ListType.genera:
                        break;
                    case BuZhenManager.ListType.buzhen:
                        SetGenToBat(_strar, _end);
                        break;
                }

                break;
            case BuZhenManager.ListType.buzhen:

                switch (_end.GetComponent<BuZhenClick>().type)
                {
                    case BuZhenManager.ListType.genera:
                        InitBatInfo(_strar);
                        break;
                    case BuZhenManager.ListType.buzhen:
						// Dropping a slot onto itself (same name) changes nothing.
						if (_strar.name == _end.name) {
							break;
						}
                        SetBatToBat(_strar, _end);
                        break;

                    case BuZhenManager.ListType.plance:
                        InitBatInfo(_strar);
                        break;
                }

                break;
        }
    }

    

    void SetGenToBat(Transform _strar, Transform _end)
    {
        // A general already in battle cannot be placed again.
        if (_strar.parent.FindChild("inwar").GetComponent<UISprite>().enabled)
            return;
        Buzhen_List fm = _end.parent.GetComponent<Buzhen_List>();
        // Slot names are 1-based numbers: slot "3" becomes list position 2. A name that is not a
        // number makes Convert.ToInt32 throw.
        int index = System.Convert.ToInt32(_end.name);
        int roleId = _strar.GetComponent<BuZhenClick>().RoleId;
        if (_end.GetComponent<BuZhenClick>().Tex == "-1" && fm.GetIsFull())
        {
            // With an empty target and a full list, no change is made; the warning text depends on
            // whether MaxWarCount is 5.
            if (fm.MaxWarCount == 5)
            {
                UISystemManager.uiManager.Load_Tx_Warming("出战人数已满", 2);
            }
            else
            {
                UISystemManager.uiManager.Load_Tx_Warming("需要升官提高出战人数", 2);
            }
            return;
        }

        if (_end.GetComponent<BuZhenClick>().Tex == "-1" && !fm.GetIsFull())
        {
            // Empty slot with room left: mark the general as in battle and put it at that
            // position.
            _strar.parent.FindChild("inwar").GetComponent<UISprite>().enabled = true;
            fm.SetBuZhenList(roleId, index - 1);
            
        }
        else if (_end.GetComponent<BuZhenClick>().Tex != "-1" && _end.GetComponent<BuZhenClick>().RoleId != 0)
        {
            // Occupied slot: replace its role, then clear the inwar marker of the displaced role
            // returned by GetReplaceID.
            _strar.parent.FindChild("inwar").GetComponent<UISprite>().enabled = true;
            fm.ReplaceList(roleId, index - 1);
            SetChuZhanType(fm.GetReplaceID());
        }
        // Runs on every path that got past the full-list check, including when neither branch
        // matched.
        _end.parent.GetComponent<Buzhen_List>().Set_num_show();
        set_speed();
    }

    void SetChuZhanType(string _id)
    {
        BuZhenManager fm = UISystemManager.uiManager.gdUI.transform.FindChild("BuZhen_UI").GetComponent<BuZhenManager>();
        Transform beishuilist = fm.GetChild(fm.general_list);

        // The general row is found by name equal to the id; if there is no such row, nothing
        // changes.
        Transform go = beishuilist.FindChild(_id);
        if (go == null)
            return;

        go.FindChild("inwar").GetComponent<UISprite>().enabled = false;
    }

    void SetBatToBat(Transform _strar, Transform _end)
    {
        // An empty source slot has no head child, so there is nothing to move.
        if (_strar.GetChildCount() == 0)
            return;
        Buzhen_List fm = _end.parent.GetComponent<Buzhen_List>();
        int _endIndex = System.Convert.ToInt32(_end.name);
        int roleId = _strar.GetComponent<BuZhenClick>().RoleId;
        int _strarIndex = System.Convert.ToInt32(_strar.name);
        int roleId2 = _end.GetComponent<BuZhenClick>().RoleId;

        // Occupied target: the two roles swap positions. Empty target: the role moves, e.g. slot 2
        // to empty slot 4 gives SetBuZhenList(1, roleId, 3).
        if (_end.GetComponent<BuZhenClick>().Tex != "-1")
        {
            fm.TwoReplaceList(roleId2, _strarIndex - 1, roleId, _endIndex - 1);
        }
        else
        {
            fm.SetBuZhenList(_strarIndex - 1, roleId, _endIndex - 1);
        }
       
    }

    void InitBatInfo(Transform _tran)
    {
        if (_tran == null)
        {
            return;
        }

        BuZhenClick _click = _tran.GetComponent<BuZhenClick>();

        if (_click == null)
            return;
        // Only battle slots whose RoleId is not 0 are cleared: the general's inwar marker is
        // freed, Tex becomes "-1", RoleId becomes -1 and the placed head is destroyed.
        if (_click.GetType() == BuZhenManager.ListType.buzhen && _click.RoleId != 0)
        {
            SetChuZhanType(_click.RoleId.ToString());
            _click.Tex = "-1";
            _click.RoleId = -1;

            if (_tran.GetChildCount() > 0)
            {
                Destroy(_tran.GetChild(0).gameObject);
            }

            Buzhen_List fm = _tran.parent.GetComponent<Buzhen_List>();
            fm.Set_num_show();
            set_speed();
        }
    }

    void set_speed()
    {
        StartCoroutine("setspeed");
    }

    IEnumerator setspeed()
    {
        // Destroy takes effect before the frame is rendered, so by the end of the frame a head
        // removed in InitBatInfo is gone before get_speed runs.
        yield return new WaitForEndOfFrame();
        Transform _t = UISystemManager.uiManager.gdUI.transform.FindChild("BuZhen_UI");
        if (_t == null)
        {
            yield break;
        }

        BuZhenManager _b = _t.GetComponent<BuZhenManager>();
        _b.get_speed();
    }
}
