/*
 * Holds the result of the last battle and the reward parsed from a server SFS object.
 * SetBattleReward stores the result code and rebuilds the reward from whichever keys are present.
 * Callers read both back through the getters, and SetCRewardNull resets the reward to its default.
 */
using Sfs2X.Entities.Data;
using Sfs2X.Util;
using UnityEngine;
public class BattleReward : MonoBehaviour
{
    public struct CReward
    {
        public long asset;
        public int jianghun;
        public int exp;
        public int reputation;
        public int score;
        public long gold;
        public string[] goodsindex;
        public int[] goodscount;
        public string specialDesc;
        public string rewardTips;
    }

    private int result;
    private CReward reward;

    public int GetResult()
    {
        return result;
    }

    /// <summary>
    /// CReward is a struct, so callers get a copy, though its two arrays still refer to the same
    /// array objects.
    /// </summary>
    public CReward GetCReward()
    {
        return reward;
    }

    /// <summary>
    /// The default struct has zero or null in every field, including score, unlike the -1 that
    /// SetBattleReward uses for a missing score.
    /// </summary>
    public void SetCRewardNull()
    {
        reward = new CReward();
    }

    public void SetBattleReward(ISFSObject _result, int r)
    {
        // A null object only logs, and the previous result and reward stay as they were.
        if (_result == null)
        {
            Debug.LogError("SetBattleReward  is null");
            return;
        }
        result = r;
        // Starting from a fresh struct means a key missing from this message leaves its field at
        // zero or null, rather than keeping the last battle's value.
        reward = new CReward();
        if (_result.ContainsKey("asset"))
            reward.asset = _result.GetLong("asset");
        if (_result.ContainsKey("exp"))
            reward.exp = _result.GetInt("exp");
        if (_result.ContainsKey("gold"))
            reward.gold = _result.GetLong("gold");
        if (_result.ContainsKey("jianghun"))
            reward.jianghun = _result.GetInt("jianghun");
        if (_result.ContainsKey("reputation"))
            reward.reputation = _result.GetInt("reputation");
        if (_result.ContainsKey("goodscount"))
            reward.goodscount = _result.GetIntArray("goodscount");
        if (_result.ContainsKey("goodsindex"))
            reward.goodsindex = _result.GetUtfStringArray("goodsindex");
        // Only score gets a marker for absence, -1, so a missing score can be told apart from a
        // score of 0.
        if (_result.ContainsKey("score"))
            reward.score = _result.GetInt("score");
        else
            reward.score = -1;
        if (_result.ContainsKey("specialDesc"))
            reward.specialDesc = _result.GetUtfString("specialDesc");
        if (_result.ContainsKey("rewardTips"))
            reward.rewardTips = _result.GetUtfString("rewardTips");
    }
}
