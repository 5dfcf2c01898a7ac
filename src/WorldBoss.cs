/*
 * Plain data holder for one world boss, filled field by field by
 * WorldBossManager.SetgetWorldBossInfo.
 */
using UnityEngine;

public class WorldBoss{
	public int bossId;
	public string bossName;
	public int state;
	public long hitPoint;
	public long baseHitPoint;
	public HurtRank[] hurtRankList;
	public Addittional addittional;
	public long myDamage;
	public int challageCooldownLeaveTime;
	public int autoChallageCostGold;
	

}
