/*
 * Slides the bag's page strip one page left or right in ten small steps and updates the page
 * label. A drag is accepted only when the strip rests exactly on a page boundary, so a request
 * arriving mid-slide is ignored.
 */
using UnityEngine;
using System.Collections;

public class BagPageDrag : MonoBehaviour {

    public int MOVE_RANGE = 705;
    public int MOVE_PER_STEP = 5;
    private Vector3 _pos = Vector3.zero;
    private int endPoint;
    private int beginPoint;
    private bool dragable=false;
    private bool isMoved = false;
    private bool direction = false;
	void Start () {
	
	}
	
	void Update () {

	}
    
    IEnumerator SetPlanelPos(float _endPos, float _moveRange, bool _direction)
    {
		yield return new WaitForSeconds(0.01f);
		transform.localPosition = new Vector3(transform.localPosition.x +_moveRange,transform.localPosition.y,transform.localPosition.z);
		if (_direction) {
			if(transform.localPosition.x > _endPos){
				StartCoroutine(SetPlanelPos(_endPos, _moveRange, _direction));
			}
		}else{
			if(transform.localPosition.x < _endPos){
				StartCoroutine(SetPlanelPos(_endPos, _moveRange, _direction));
			}
		}
		isMoved = false;
    }
    public void Drag(bool direction) {
        if (isMoved) return;
        isMoved = true;
        //--------------
        beginPoint = (int)transform.localPosition.x;	//初始坐标x
        if (beginPoint % MOVE_RANGE != 0) { isMoved = false; return; } // 不是整页时
		//--------- 计算页面对应下标的整数部分 从0 开始
		int pageTran = beginPoint/MOVE_RANGE;
        endPoint = (int)transform.localPosition.x;//移动后坐标x
        //-----------------------------移动至下一页--------------
		int curpage=1;
		if (direction)
        {
			int last = transform.GetChildCount()-1;
			if(pageTran<= -last){isMoved = false;return;}
            endPoint -= MOVE_RANGE;
			curpage = Mathf.Abs(pageTran)+1+1;
        }
        else//向左
        {
            if (pageTran >= 0) { isMoved = false; return; }
            endPoint += MOVE_RANGE;
            curpage = Mathf.Abs(pageTran)+1-1;
        }
        dragable = true;
        this.direction = direction;
		// With 705 each step is 70.5, which sums exactly, so the tenth step lands on endPoint and
		// the next drag passes the boundary check.
		float moveRange = (endPoint - beginPoint) / 10.0f;
		StartCoroutine(SetPlanelPos(endPoint, moveRange, direction));
        UISystemManager.uiManager.bagUI.SetCurPage(curpage);
    }
 }
