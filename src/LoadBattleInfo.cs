/*
 * Declares data shapes for a battle. Each side gets a type code, a RoleBattlerUI with name, level,
 * gear and trinkets, and an array of hero records. The spawn positions, a path and a scene string
 * are set in the Inspector. This nested RoleBattlerUI is a separate type from the MyActionInfo one
 * that BattlerUI uses.
 */
using UnityEngine;

public class LoadBattleInfo : MonoBehaviour
{
    public struct CAppearancesRoleInfo
    {
        public int id;
        public int htes;
        public int fight;
        public int quality;
        public int pos;
        public int level;
		
		
		public string weaponIndex;
    }
	
    public class CBattlerRoleInfo
    {
        public int type;            //1、NPC	2、玩家	3、挑战	4、英雄	5、BOSS	6、普通副本
        //角色
        public RoleBattlerUI roleInfo;
        public CAppearancesRoleInfo[] heros;
    }

    public struct RoleBattlerUI
    {
        public string name;

        public int sex;

        public int type;

        public string hearder;

        public int level;

        public int skill;

		//左手兵器
		public string weaponIndex;

		public string armor;
        public int trinket1;//饰品
        public int trinket2;
		
    }

    [SerializeField]
    private Vector3[] PlayerPos;
    [SerializeField]
    private Vector3[] EnemyPos;
    [SerializeField]
    private string path;
    [SerializeField]
    private string Scence;
}
