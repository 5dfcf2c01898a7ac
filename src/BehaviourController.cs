/*
 * Keeps a table of named RoleBehaviour entries and runs them as a timed state machine. Awake
 * copies every entry from stateTransformTable into a dictionary keyed by name, then switches to
 * startBehaviour. Update adds frame time to the current behaviour's timer and moves on to its
 * nextBehaviour once the timer reaches its time. DoBeHaviour makes each switch, resets the timer
 * and raises onBehaviourChange with the old and new names, so listeners react to every change.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class RoleBehaviour
{
    //什么时间游戏会由这个Behaviour转换为下一个Behaviour
    public float time;

    //这个Behaviour的名称
    public string name = string.Empty;

    //这个Behaviour可以接受的下一个Behaviour列表 名称
    public string[] acceptList = new string[0];

    //下一个行为的行为名称
    public string nextBehaviour = string.Empty;

    /// <summary>
    /// 验证为下一个Behaviour是否合法
    /// </summary>
    /// <param name="_nextBehaviour"></param>
    /// <returns></returns>
    public bool isAccept(string _nextBehaviour)
    {
        // An empty acceptList accepts any next behaviour. Otherwise the name must exactly equal
        // one of the entries.
        if (acceptList.Length == 0)
        {
            return true;
        }
        foreach (string accept in acceptList)
        {
            if (_nextBehaviour == accept)
            {
                return true;
            }
        }
        return false;
    }
}



/// <summary>
/// MyBehaviourController 行为控制器
/// </summary>
public class MyBehaviourController : MonoBehaviour
{

    /// <summary>
    /// 定义一个委托负责处理当前动作器行为转变时的处理
    /// </summary>
    /// <param name="prev">上一个状态名</param>
    /// <param name="next">下一个状态名</param>
    public delegate void BehaviourChangeHandler(string prev, string next);

    //外部行为的字段
    public StateTransfromTableAsset stateTransformTable; //行为表  
    //默认U行为
    public string startBehaviour;
    float currentBehaviourTime = 0; //行为时长 
    //默认 行为变化 为 1行代码 后面最好加代理
    public BehaviourChangeHandler onBehaviourChange = delegate { };
    //静态声明一个委托字段 ，使用 delegate 运算符
    private static BehaviourChangeHandler wo;
    //一个之前的动作 的字典
    Dictionary<string, RoleBehaviour> behaviourTable = new Dictionary<string, RoleBehaviour>();

    //角色当前的动作
    public string currentBehaviourName = string.Empty;

    public RoleBehaviour GetRoleBehaviour(string name)
    {
        RoleBehaviour behaviourResult = null;
        if (behaviourTable.TryGetValue(name, out behaviourResult))
        {
            return behaviourResult;
        }
        return null;
    }

    public void AddBehaviour(RoleBehaviour _behaviour)
    {
        try
        {
            // Dictionary.Add throws on a duplicate name, and the catch swallows it, so the first
            // behaviour with a given name stays in the table.
            behaviourTable.Add(_behaviour.name, _behaviour);

        }
        catch (System.Exception)
        {
        }
    }


    public void RemoveBehaviour(RoleBehaviour _behaviour)
    {
        behaviourTable.Remove(_behaviour.name);
    }


    public void ClearBehaviour()
    {
        behaviourTable.Clear();
    }

    void Awake()
    {
        if (stateTransformTable == null)
        {
            return;
        }
        foreach (RoleBehaviour behaviour in stateTransformTable.behaviourList)
        {
           
            AddBehaviour(behaviour);
        }
        // If startBehaviour is not in the table, DoBeHaviour logs and returns false, and
        // currentBehaviourName stays empty.
        DoBeHaviour(startBehaviour);
    }

    void Update()
    {
        if (stateTransformTable == null)
        {
            return;
        }
        RoleBehaviour behaviourResult = GetRoleBehaviour(currentBehaviourName);
        // The timer keeps growing even when the current name is unknown. It is only reset by
        // DoBeHaviour.
        currentBehaviourTime += Time.smoothDeltaTime;//计时（两帧时间间隔）
        if (behaviourResult == null)
        {
            return;
        }
        //行为时间大于0时，并且当前播放动作的时间大于行为时间的话，下个行为>0 或存在
        if (behaviourResult.time > 0 && currentBehaviourTime >= behaviourResult.time)
        {
            // This runs only when time is above 0 and the timer has reached it. For example, time
            // 2 switches after about 2 seconds, while time 0 never auto-advances. An empty
            // nextBehaviour also leaves the state as is while the timer keeps counting.
            if (behaviourResult.nextBehaviour.Length > 0)
            {
                DoBeHaviour(behaviourResult.nextBehaviour);
            }
        }
    }

    /// <summary>
    ///  转换当前状态，执行新行为 
    /// </summary>
    /// <param name="name">新行为名称</param>
    /// <returns>状态切换结果</returns>
    public bool DoBeHaviour(string name)
    {
        RoleBehaviour behaviourResult = GetRoleBehaviour(name);
        if (behaviourResult == null)
        { 
            Debug.Log("---" + name + "--" + currentBehaviourName);
            return false;
        }
        string prev = currentBehaviourName;
        currentBehaviourName = name;
        // The timer is reset before listeners run, so a handler that calls DoBeHaviour again
        // starts that behaviour from zero.
        currentBehaviourTime = 0;
        //          动作名字      更改动作的时间
        onBehaviourChange.Invoke(prev, name);
        return true;
    }
}
