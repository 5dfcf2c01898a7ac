/*
 * Animates a lottery marker that hops across the children of Jump_p and stops on a chosen slot.
 * Set_Jump starts a run, and jump_go moves the marker one slot per step, starting a new coroutine
 * for each hop. After jump_round full laps, each further lap doubles the delay, and the run ends
 * on the target once the delay exceeds 0.5 seconds, then requests the final lottery reward. The
 * static running flag blocks a second run; jump_go clears it when it stops, and
 * ActiveMissionManager.SetInfo also clears it.
 */
using UnityEngine;
using System.Collections;

public class Lucky_drawManager : MonoBehaviour
{
    [SerializeField]
    Transform Jump_p;
    /// <summary>
    /// Filled from Jump_p's children in Start; slot order is child order.
    /// </summary>
    public Transform[] jump_target;
    [SerializeField]
    int start_num;
    [SerializeField]
    int jump_round;
    [SerializeField]
    int jump_overTarget;
    /// <summary>
    /// Laps left before slowing begins; reset from jump_round on every run.
    /// </summary>
    int jumped_rounds;
    /// <summary>
    /// Static, so it is shared by every instance.
    /// </summary>
    public static bool running = false;
	// Use this for initialization
	void Start ()
    {
        Set_target();
	}
	void Set_target()
    {
        if(Jump_p == null)
        {
            Debug.LogError("Jump_p is null");
            return;
        }
        int target_count = Jump_p.childCount;
        jump_target = new Transform[target_count];
        for (int i = 0; i < target_count; i++)
        {
            jump_target[i] = Jump_p.GetChild(i);
        }
    }
    void Test_Draw()
    {
        // Random.Range with ints excludes the upper bound, so the target is 0 to 5.
        jump_overTarget = Random.Range(0, 6);
        Set_Jump(start_num, 0.01f);
    }

    /// <summary>
    /// Starts a run from slot 1 that stops on slot target.
    /// </summary>
    void DrawEvent(int target)
    {
        Debug.Log(target);
        jump_overTarget = target;
        Set_Jump(1, 0.01f);
    }

    void Set_Jump(int num, float speed)
    {
        if(running)
        {
            Debug.LogError("lucky_draw running");
            return;
        }
        transform.GetComponent<UISprite>().enabled = true;
        jumped_rounds = jump_round;
        // A start index past the last slot is clamped to the last slot and logged.
        if(num<jump_target.Length)
        {
            running = true;
            StartCoroutine(jump_go(num, speed));
        }
        else
        {
            running = true;
            StartCoroutine(jump_go(jump_target.Length - 1, speed));
            Debug.LogError("out of jump_target");
        }
        
    }
	IEnumerator jump_go(int num ,float speed)
    {
        // The marker goes to Jump_p's local position plus the slot's local offset.
        Vector3 pos = Jump_p.localPosition;
        pos += jump_target[num].localPosition;
        transform.localPosition = pos;
        // The stop test runs before the wait, so the run ends as soon as the marker lands on the
        // target during a slow lap. Starting at 0.01 s, once the laps are used up the delay
        // becomes 0.02, 0.04, 0.08, 0.16 and 0.32, then 0.64, the first lap that can stop.
        if(speed>0.5&&num == jump_overTarget)
        {
            running = false;
            _System.netWorld.SendQuestionScenceInfo("Task.getFinalLotteryReward", false);
            yield break;
        }
        
        yield return new WaitForSeconds(speed);
        // At the last slot the marker wraps to 0, using up one lap, or doubling the delay when no
        // laps are left.
        if(num<jump_target.Length-1)
        {
            StartCoroutine(jump_go(++num, speed));
        }
        else
        {
            if(jumped_rounds>0)
            {
                jumped_rounds--;
                StartCoroutine(jump_go(0, speed));
            }
            else
            {
                StartCoroutine(jump_go(0, speed*2));
            }
        }
    }

    /// <summary>
    /// Picks a content string by num, with an empty string for any other value, sends it on chat
    /// channel 2 and plays the level-up effect.
    /// </summary>
    void send_chat(int num)
    {
        string content = string.Empty;
        switch (num)
        {
            case 0:
                content = "gmcmd:assets+1";
                break;
            case 1:
                content = "gmcmd:assets+1000000";
                break;
            case 2:
                content = "gmcmd:gold+1000000";
                break;
            case 3:
                content = "gmcmd:reputation+1000000";
                break;
            case 4:
                content = "gmcmd:assets+1000000,reputation+1000000,jianghun+1000000,gold+1000000";
                break;
            case 5:
                content = "gmcmd:gold+1";
                break;
            case 6:
                content = "gmcmd:jianghun+1000000";
                break;
        }
        Sfs2X.Entities.Data.SFSObject objOut = new Sfs2X.Entities.Data.SFSObject();
        objOut.PutInt("channel", 2);
        objOut.PutUtfString("content", content);
        _System.netWorld.Sendqestion("Chat.chat", objOut, false);
        _System.music_manager.Play_effect(music_name.levelup, 1.0f);
    }
}
