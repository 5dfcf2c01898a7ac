/*
 * Moves childObj from its current position to a target along a sideways parabola, y² = 2·p·x + n.
 * FlightCoefficient solves p and n so that the curve passes through both points. ShowFlight then
 * steps x by 2 units about every 0.01 seconds and works out y from the curve. If childObj is null,
 * neither method moves anything.
 */
using UnityEngine;
using System.Collections;

public class RouteTrack : MonoBehaviour {

    [SerializeField]
    private string sFlightObj ;
    //飞行效果缓存
    private Transform childObj;
    [SerializeField]
    private Vector3 pos;
    [SerializeField]
    private Transform tran;
    private float p;
    private float n;
	void Start () {
	}
    
    /// <summary>
    /// 飞行效果(系数计算)
    /// _pos 目标位置
    /// </summary>
    public void FlightCoefficient(Vector3 _pos) 
    {
        if (childObj != null)
        {
            childObj.GetComponent<EasyMotion2D.SpriteRenderer>().enabled = true;

            if (childObj.position.x != _pos.x)
            {
                // Going from (0, 2) to (4, 0): p = (4 - 0) / (0 - 8) = -0.5 and n = 4, so y² = -x
                // + 4, which gives y = √2 at x = 2.
                p = (childObj.position.y * childObj.position.y - _pos.y * _pos.y) / (-2 * _pos.x + 2 * childObj.position.x);
                n = childObj.position.y * childObj.position.y - 2 * p * childObj.position.x;
                // pos is reset only when the x values differ; with equal x, ShowFlight stops at
                // once.
                pos = childObj.position;
            }
        }
	    
        StartCoroutine(ShowFlight(_pos));
    }

    IEnumerator ShowFlight(Vector3 _pos)
    {
        yield return new WaitForSeconds(0.01f);

        if (childObj != null)
        {
            // Stops when x lands on the target; the last step is shortened so it does not pass it.
            if (childObj.position.x != _pos.x && pos.x != _pos.x)
            {
                if (_pos.x > pos.x)
                {
                    pos.x = Mathf.Min(pos.x + 2f, _pos.x);
                }
                else
                {
                    pos.x = Mathf.Max(pos.x - 2f, _pos.x);
                }

                // The sign of y stays on the side the object started on; a y of exactly 0 takes
                // the negative branch. Math.Max clamps a negative value under the root to 0, which
                // gives y = 0.
                if (pos.y > 0)
                {
                    pos.y = System.Convert.ToSingle(System.Math.Sqrt(System.Math.Max(0.0, 2 * p * pos.x + n)));
                }
                else
                {
                    pos.y = -System.Convert.ToSingle(System.Math.Sqrt(System.Math.Max(0.0, 2 * p * pos.x + n)));
                }

                childObj.position = pos;
                // Each step starts a fresh coroutine instead of looping, and this repeats until x
                // reaches the target.
                StartCoroutine(ShowFlight(_pos));
            }
        }
    }
	// Update is called once per frame
	void Update () {
	    
	}
}
