/*
 * Shows an NGUI sprite that follows the mouse. SetAtlas(Transform, UIAtlas, string) loads a
 * sprite, stores the start transform that GetStartTran returns and enables the component. Update
 * then maps the mouse into the UI's w by h space each frame, and SetAtlas() hides the sprite.
 */
using UnityEngine;

public class DragTextrue : MonoBehaviour
{
    UISprite mSprite;
    Transform mTrans;
    Transform StartTran;

    void SetStartTran(Transform tran)
    {
        StartTran = tran;
    }
    public Transform GetStartTran()
    {
        return StartTran;
    }
    void Awake()
    {
        mSprite = transform.GetComponent<UISprite>();
        mTrans = transform;
    }

    public void SetAtlas(Transform _tran, UIAtlas _atlas, string name)
    {
        SetStartTran(_tran); //设置起始点
        mSprite.atlas = _atlas;
        mSprite.sprite = _atlas.GetSprite(name);
        mSprite.enabled = true;
        mTrans.localPosition = _tran.position;
        this.enabled = true;
    }
    public void SetAtlas()
    {
        mSprite.enabled = false;
    }
    // Update is called once per frame
    void Update()
    {
        if (mSprite.atlas != null)
        {
            Vector3 pos = Input.mousePosition;
            int w = UISystemManager.Instance.GetComponent<UIComponentMoveManager>().w;
            int h = UISystemManager.Instance.GetComponent<UIComponentMoveManager>().h;
            // With a 1920-wide screen and w of 960, a mouse x of 1440 becomes (1440 − 960) × 0.5 =
            // 240, so the screen centre maps to 0.
            pos.x -= Screen.width / 2f;
            pos.x *= (float)w / (float)Screen.width;
            pos.y -= Screen.height / 2f;
            pos.y *= (float)h / (float)Screen.height;
            pos.z = -525f;
            mTrans.localPosition = pos;

        }


    }
}
