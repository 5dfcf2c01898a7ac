/*
 * Plays a frame-by-frame animation on a UITexture, loading frames from Resources under
 * UI_Effect/Effect_Name/Effect_Name followed by the frame number. Each frame is loaded on first
 * use and cached in texs. The Play coroutine shows one frame, waits speed seconds, advances count
 * and starts itself again. After Effect_Count frames it starts another pass while times is below
 * Loop_Times, or forever when Loop_Times is 0, hiding the texture for wait_time seconds between
 * passes. After the last pass it destroys its GameObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Effect_Player : MonoBehaviour
{
    /// <summary>
    /// Number of passes; 0 loops forever.
    /// </summary>
    public int Loop_Times = 1;
    public string Effect_Name;
    public UITexture effect;
    public float speed = 0.1f;
    /// <summary>
    /// Number of frames; it sets the size of texs.
    /// </summary>
    public int Effect_Count ;
    int count;
    /// <summary>
    /// Pause in seconds between passes, used only when above 0.
    /// </summary>
    public int wait_time;
    public bool play_in_Awake;
    public bool isplaying;
    void Start()
    {
        // Frame 00 must exist, otherwise the object destroys itself.
        if (Resources.Load("UI_Effect/" + Effect_Name + "/" + Effect_Name + "00") == null)
        {
            Debug.Log("UI_Effect/" + Effect_Name + "00");
            Destroy(transform.gameObject);
            Debug.Log("找不到相关特效文件夹");
            return;
        }

        texs = new Texture2D[Effect_Count];
        if (Effect_Name == "FM")
        {
            FM_pos();
        }
        // When false, playback waits for Play_Effect.
        if (!play_in_Awake)
        {
            return;
        }
        Play_Effect();
    }

    public void Play_Effect()
    {
        isplaying = true;
        StopCoroutine("Play");
        StartCoroutine("Play");
    }

    public void Stop_Effect()
    {
        isplaying = false;
        // Stops the whole chain of Play coroutines, since each step starts the next.
        StopAllCoroutines();
        Debug.Log("in");
    }

    void FM_pos()
    {
        Vector3 effect_pos = new Vector3(0, 0, 0);
        fengmo_level = UISystemManager.uiManager.sbfUI.transform.FindChild("FM_UI").GetComponent<FMManager>().now_level;
        // Levels 1 to 6 pick fixed positions, and any other level leaves the effect at the origin.
        switch (fengmo_level)
        {
            case 1:
                effect_pos = new Vector3(0, 0, 0);
                break;
            case 2:
                effect_pos = new Vector3(60, -108.75f, 0);
                break;
            case 3:
                effect_pos = new Vector3(0, -225.77f, 0);
                break;
            case 4:
                effect_pos = new Vector3(-138.67f, -225.77f, 0);
                break;
            case 5:
                effect_pos = new Vector3(-202.41f, -108.75f, 0);
                break;
            case 6:
                effect_pos = new Vector3(-138.67f, 0, 0);
                break;

        }
        effect.transform.localPosition = effect_pos;
        effect.enabled = true;
    }

    int fengmo_level = 1;
    int times = 1;
    IEnumerator Play()
    {
        if (count < Effect_Count)
        {

            // Frames below 10 get a "0" prefix: frame 3 loads Effect_Name03, frame 12 loads
            // Effect_Name12.
            if (count < 10)
            {
                if (texs[count] != null)
                {
                    effect.material.mainTexture = texs[count];
                }
                else
                {

                    texs[count] = Resources.Load("UI_Effect/" + Effect_Name + "/" + Effect_Name + "0" + count.ToString()) as Texture2D;
                    effect.material.mainTexture = texs[count];
                }

            }
            else
            {

                if (texs[count] != null)
                {
                    effect.material.mainTexture = texs[count];

                }
                else
                {

                    texs[count] = Resources.Load("UI_Effect/" + Effect_Name + "/" + Effect_Name + count.ToString()) as Texture2D;
                    effect.material.mainTexture = texs[count];
                }
            }

        }
        else
        {
            // With Loop_Times 2, the end of the first pass sees times 1 < 2 and restarts with
            // times 2; the second end fails the test and destroys the object.
            if (times < Loop_Times || Loop_Times == 0)
            {
                if (wait_time > 0)
                {
                    // The texture stays hidden during the pause and is shown again once frame 0 is
                    // set.
                    effect.enabled = false;
                    yield return new WaitForSeconds(wait_time);
                }
                times++;
                // Frame 0 is shown at once; after the wait below, count moves on to 1.
                count = 0;
                if (texs[count] != null)
                {
                    effect.material.mainTexture = texs[count];
                }
                else
                {

                    texs[count] = Resources.Load("UI_Effect/" + Effect_Name + "/" + Effect_Name + "0" + count.ToString()) as Texture2D;
                    effect.material.mainTexture = texs[count];
                }
                effect.enabled = true;
            }
            else
            {
                isplaying = false;
                Destroy(transform.gameObject);
   
                yield break;
            }
        }
        
        yield return new WaitForSeconds(speed);
        count++;
        // Each frame starts a new coroutine instead of looping inside this one.
        StartCoroutine(Play());


    }

    public Texture2D[] texs;

}
