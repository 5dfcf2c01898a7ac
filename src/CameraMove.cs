/*
 * Drives a scene camera that orbits and pans around a pivot. targer is the camera rig and _tar the
 * pivot it looks at; facePoint is a second transform kept aimed at the same pivot, and this object
 * copies targer's rotation. Start places rig and pivot, restores the tilt setting and launches
 * DragMoveUpdate, a per-frame loop that applies tilt rotation, the timed auto-rotation begun by
 * StartMove, and one-finger panning. pos and worldPos mirror the pivot and rig positions and
 * change together. StartCameraInit returns the camera to the pose saved in Start.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 相机的移动
/// </summary>
public class CameraMove : MonoBehaviour
{
    public Transform targer;

    [SerializeField]
    private Transform _tar;

    [SerializeField]
    private Vector3 StartPos;
    public Transform facePoint;

    [SerializeField]
    private Vector3 pos = Vector3.zero;

    public float move = 2;

    public float diction = 100;

    //背景最中心的位置 
    private Vector3 CenterPos = new Vector3(1, 10, 14);

    //摄像机移动区间
    private float left = 2;
    /// <summary>
    /// Pan bounds. x is kept inside (right, left) = (-5.5, 2) in the front and back quadrants, and
    /// inside (up, down) = (-3, 2.5) in the side quadrants. z uses (up, down) everywhere except the
    /// front quadrant, which reuses (right, left).
    /// </summary>
    private float right = -5.5f;
    private float up = -3;
    private float down = 2.5f;

    private Transform onself;

    /// <summary>
    /// True while an auto-rotation started by StartMove is still running; SetDragMove clears it
    /// once the full sweep is done.
    /// </summary>
    private bool isDragMove;
    /// <summary>
    /// Pivot position as of Start; StartCameraInit uses it to put the pivot back.
    /// </summary>
    private Vector3 _pos;
    public static bool isOpenSensor;
    [SerializeField]
    private int accelerationSpeed;

    [SerializeField]
    private int DragMoveSpeed;

    /// <summary>
    /// Degrees turned so far in the current auto-rotation.
    /// </summary>
    private float CreateSpeed;

    private float max;

    /// <summary>
    /// Tracked rig position. Every rotation overwrites it from targer.position, and panning adds to
    /// it before writing it back to targer.
    /// </summary>
    private Vector3 worldPos = Vector3.up;

    private const float design_width = 850f;
    private const float design_height = 480f;


    /// <summary>
    /// Cleared on each single-finger frame that reaches the pan check, and set only when that
    /// finger moved. Frames that don't reach the check leave it unchanged.
    /// </summary>
    public static bool isMove = false;

    void Start()
    {
        onself = transform;
        targer.localPosition = StartPos;
        _tar.position = pos;
        
        worldPos = StartPos;
        _pos = pos;

        // The key is prefixed with the user name, so the setting is per user. A missing key reads
        // as 0 and turns tilt off. A stored value other than 0 or 1 leaves the static flag as it
        // was.
        int sensor = PlayerPrefs.GetInt(SdkInit.g_userName + "isOpenSensor");
        if (sensor == 0)
        {
            isOpenSensor = false;
        }
        else if (sensor == 1)
        {
            isOpenSensor = true;
        }
        StartCoroutine(DragMoveUpdate());
        InitStartRoat();

        // Saved after InitStartRoat, so the stored rotation is the already aimed one;
        // StartCameraInit reads these values back.
        _System.scence.ScenceStartPos = targer.localPosition;
        _System.scence.ScenceStartFarPos = facePoint.localPosition;
        _System.scence.ScenceStartRot = targer.localRotation;
    }


    IEnumerator DragMoveUpdate()
    {
        // Each pass waits for the end of the frame and starts a fresh copy of itself at the end,
        // so this runs once per frame for the life of the object.
        yield return new WaitForEndOfFrame();

        // Tilt, auto-rotation and panning all run only while UIManager.isClickScreen is set and no
        // strong guide is active.
        if (UIManager.isClickScreen && !StrongGuidanceManager.isStrongGuide)
        {

            DragMove();
            //判断触摸数量为单点触摸
            if (Input.touchCount == 1 && !ScenceManager.isClickUi)
            {
                isMove = false;
                //如果手指在屏幕上移动  
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    //计算出当前屏幕与设计分辨率的比例值。在不同分辨率的手机上移动时保持手指移动的距离与屏幕移动的距离一致
                    float dragMoveFix_x = design_width / Screen.width;
                    float dragMoveFix_y = design_height / Screen.height;

                    Debug.Log(isMove);
                    isMove = true;

                    //求出触摸手指移动的距离
                    float distance_x = Input.GetTouch(0).deltaPosition.x * dragMoveFix_x;
                    // Example: on a 1700x960 screen both factors are 0.5, so a 40-pixel swipe
                    // counts as 20 before being multiplied by move and the frame time.
                    float distance_y = Input.GetTouch(0).deltaPosition.y * dragMoveFix_y;
                    //在不知道相机的具体位置的情况下，逐步取出相机局部坐标位置数据，与角度进行判断
                    //开始左右移动就沿Z轴移动，前后移动就沿X轴移动
                    if (targer.eulerAngles.y > 330 || targer.eulerAngles.y < 45)
                    {
                        // Inside the band the pivot moves freely; once outside, a step is applied
                        // only if it heads back toward 0. For example, with pos.x = 2.1 (past left
                        // = 2), a drag with distance_x > 0 gives a negative step and is applied,
                        // while distance_x < 0 is ignored.
                        if (pos.x < left && pos.x > right) // (x, y)        摄像机区间
                        {
                            pos.x += -distance_x * move * Time.deltaTime;
                            worldPos.x += -distance_x * move * Time.deltaTime;
                        }
                        else  //反方向运动
                        {
                            if (pos.x > 0 && distance_x > 0)
                            {
                                pos.x += -distance_x * move * Time.deltaTime;
                                worldPos.x += -distance_x * move * Time.deltaTime;
                            }
                            else if (pos.x < 0 && distance_x < 0)
                            {
                                pos.x += -distance_x * move * Time.deltaTime;
                                worldPos.x += -distance_x * move * Time.deltaTime;
                            }
                        }
                        if (pos.z > right && pos.z < left)
                        {
                            pos.z += -distance_y * move * Time.deltaTime;
                            worldPos.z += -distance_y * move * Time.deltaTime;
                        }
                        else
                        {
                            if (pos.z > 0 && distance_y > 0)
                            {
                                pos.z += -distance_y * move * Time.deltaTime;
                                worldPos.z += -distance_y * move * Time.deltaTime;
                            }
                            else if (pos.z < 0 && distance_y < 0)
                            {
                                pos.z += -distance_y * move * Time.deltaTime;
                                worldPos.z += -distance_y * move * Time.deltaTime;
                            }
                        }
                    }
                    else
                    {
                        // The quadrants are open intervals, so a yaw of exactly 45, 135, 225 or
                        // 330 matches none of them and the drag does nothing that frame. Facing
                        // the back flips both signs; facing a side swaps which finger axis drives
                        // x and which drives z.
                        if (targer.eulerAngles.y > 135 && targer.eulerAngles.y < 225)
                        {
                            if (pos.x < left && pos.x > right) // (x, y)        摄像机区间
                            {
                                pos.x += distance_x * move * Time.deltaTime;
                                worldPos.x += distance_x * move * Time.deltaTime;
                            }
                            else  //反方向运动
                            {
                                if (pos.x > 0 && distance_x < 0)
                                {
                                    pos.x += distance_x * move * Time.deltaTime;
                                    worldPos.x += distance_x * move * Time.deltaTime;
                                }
                                else if (pos.x < 0 && distance_x > 0)
                                {
                                    pos.x += distance_x * move * Time.deltaTime;
                                    worldPos.x += distance_x * move * Time.deltaTime;
                                }
                            }
                            if (pos.z > up && pos.z < down)
                            {
                                pos.z += distance_y * move * Time.deltaTime;
                                worldPos.z += distance_y * move * Time.deltaTime;
                            }
                            else
                            {
                                if (pos.z > 0 && distance_y < 0)
                                {
                                    pos.z += distance_y * move * Time.deltaTime;
                                    worldPos.z += distance_y * move * Time.deltaTime;
                                }
                                else if (pos.z < 0 && distance_y > 0)
                                {
                                    pos.z += distance_y * move * Time.deltaTime;
                                    worldPos.z += distance_y * move * Time.deltaTime;
                                }
                            }
                        }
                        else if (targer.eulerAngles.y > 225 && targer.eulerAngles.y < 330)
                        {
                            if (pos.x < down && pos.x > up) // (x, y)        摄像机区间
                            {
                                pos.x += distance_y * move * Time.deltaTime;
                                worldPos.x += distance_y * move * Time.deltaTime;
                            }
                            else  //反方向运动
                            {
                                if (pos.x > 0 && distance_y < 0)
                                {
                                    pos.x += distance_y * move * Time.deltaTime;
                                    worldPos.x += distance_y * move * Time.deltaTime;
                                }
                                else if (pos.x < 0 && distance_y > 0)
                                {
                                    pos.x += distance_y * move * Time.deltaTime;
                                    worldPos.x += distance_y * move * Time.deltaTime;
                                }
                            }
                            if (pos.z > up && pos.z < down)
                            {
                                pos.z += -distance_x * move * Time.deltaTime;
                                worldPos.z += -distance_x * move * Time.deltaTime;
                            }
                            else
                            {
                                if (pos.z > 0 && distance_x > 0)
                                {
                                    pos.z += -distance_x * move * Time.deltaTime;
                                    worldPos.z += -distance_x * move * Time.deltaTime;
                                }
                                else if (pos.z < 0 && distance_x < 0)
                                {
                                    pos.z += -distance_x * move * Time.deltaTime;
                                    worldPos.z += -distance_x * move * Time.deltaTime;
                                }
                            }
                        }
                        else if (targer.eulerAngles.y > 45 && targer.eulerAngles.y < 135)
                        {
                            if (pos.x < down && pos.x > up) // (x, y)        摄像机区间
                            {
                                pos.x += -distance_y * move * Time.deltaTime;
                                worldPos.x += -distance_y * move * Time.deltaTime;
                            }
                            else  //反方向运动
                            {
                                if (pos.x > 0 && distance_y > 0)
                                {
                                    pos.x += -distance_y * move * Time.deltaTime;
                                    worldPos.x += -distance_y * move * Time.deltaTime;
                                }
                                else if (pos.x < 0 && distance_y < 0)
                                {
                                    pos.x += -distance_y * move * Time.deltaTime;
                                    worldPos.x += -distance_y * move * Time.deltaTime;
                                }
                            }
                            if (pos.z > up && pos.z < down)
                            {
                                pos.z += distance_x * move * Time.deltaTime;
                                worldPos.z += distance_x * move * Time.deltaTime;
                            }
                            else
                            {
                                if (pos.z > 0 && distance_x < 0)
                                {
                                    pos.z += distance_x * move * Time.deltaTime;
                                    worldPos.z += distance_x * move * Time.deltaTime;
                                }
                                else if (pos.z < 0 && distance_x > 0)
                                {
                                    pos.z += distance_x * move * Time.deltaTime;
                                    worldPos.z += distance_x * move * Time.deltaTime;
                                }
                            }
                        }
                    }

                    // Pivot and rig are written together, so the rig keeps its offset from the
                    // pivot while panning.
                    _tar.position = pos;
                    targer.position = worldPos;
                }
            }
        }
        StartCoroutine(DragMoveUpdate());
    }

    /// <summary>
    /// 自动旋转的判断
    /// </summary>
    void DragMove()
    {
        // Tilt within 0.1 of zero, in either direction, is a dead zone and turns nothing.
        if (isOpenSensor)
        {
            if (Input.acceleration.y > 0.1f)
            {
                InitDragMove(Input.acceleration.y);
            }
            else if (Input.acceleration.y < -0.1f)
            {
                InitDragMove(Input.acceleration.y);
            }
        }

        // Auto-rotation runs in the same frame as any tilt rotation, so both can apply at once.
        if (isDragMove)
        {
            SetDragMove();
        }

        
	}

    void InitDragMove(float acc)  //重力感应移动
    {
        // Degrees per frame, clamped to [-8, 8]. For example, accelerationSpeed 20 with a tilt of
        // 0.3 gives 6, while a tilt of 0.5 would give 10 and is cut to 8. Positive values turn
        // about Vector3.up.
        max = accelerationSpeed * acc;

        if (max > 0)
        {
            max = (accelerationSpeed * acc) > 8 ? 8 : (accelerationSpeed * acc);
        }
        else
        {
            max = (accelerationSpeed * acc) < -8 ? -8 : (accelerationSpeed * acc);
        }

        targer.RotateAround(_tar.position, Vector3.up, max);
        // worldPos is refreshed so the next pan continues from the rotated position instead of
        // snapping back.
        worldPos = targer.position;
        targer.LookAt(_tar, Vector3.up);
        transform.rotation = targer.rotation;

        facePoint.RotateAround(_tar.position, Vector3.up, max);
        facePoint.LookAt(_tar, Vector3.up);
    }

    /// <summary>
    /// Begins a sweep of DragMoveSpeed degrees; it advances only on frames where DragMoveUpdate
    /// calls DragMove.
    /// </summary>
    public void StartMove()
    {
        Debug.Log("rotate");
        CreateSpeed = 0;
        isDragMove = true;
    }

    void SetDragMove()  //自动移动
    {
        // Turns DragMoveSpeed degrees per second about Vector3.down until the total reaches
        // DragMoveSpeed, so a sweep takes about one second. The last step is trimmed to the
        // remainder: with DragMoveSpeed 90, a total of 89 and a step of 1.8, the new sum 90.8 ends
        // the sweep and the step becomes 90 - 89 = 1.
        float cur = DragMoveSpeed * Time.deltaTime;

        CreateSpeed += cur;

        if (CreateSpeed >= DragMoveSpeed)
        {
            Debug.Log("1: " + CreateSpeed + ", 2: " + DragMoveSpeed + ", 3: " + cur);

            isDragMove = false;
            cur = DragMoveSpeed - (CreateSpeed - cur);
            CreateSpeed = 0;
        }

        targer.RotateAround(_tar.position, Vector3.down, cur);
        targer.LookAt(_tar, Vector3.up);

        facePoint.RotateAround(_tar.position, Vector3.down, cur);
        facePoint.LookAt(_tar, Vector3.up);
        worldPos = targer.position;
        transform.rotation = targer.rotation;
    }

    void InitStartRoat()
    {
        // Rotating by 0 degrees moves nothing. The effect is to aim the rig and facePoint at the
        // pivot, copy the rig's rotation to this object and resync worldPos.
        targer.RotateAround(_tar.position, Vector3.up, 0);
        worldPos = targer.position;
        targer.LookAt(_tar, Vector3.up);
        transform.rotation = targer.rotation;

        facePoint.RotateAround(_tar.position, Vector3.up, 0);
        facePoint.LookAt(_tar, Vector3.up);
    }

    public void StartCameraInit()
    {
        // Depends on the values Start saved in _pos and _System.scence, so it must run after
        // Start.
        _tar.position = _pos;
        pos = _pos;
        targer.localPosition = _System.scence.ScenceStartPos;
        facePoint.localPosition = _System.scence.ScenceStartFarPos;
        targer.localRotation = _System.scence.ScenceStartRot;
        InitStartRoat();
    }
}
