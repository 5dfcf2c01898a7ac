/// <summary>
/// A hero with its equipment (NetWorld.hero_equip_out): stats, bonuses and the items in slots 1
/// to 4 of equipments.
/// </summary>
public class heroequip
{
	public int heroid;
	public string name;
	public int quality;
	public int level;
	public int type;
	public int weaponType;
	public int skill_id;
	public int speed;
	public int pinjie;
	public int exp;
	public int maxexp;

	public int life;
	public int attack;
	public int defense;
	public int power;
	public int command;
	public int intelligence;
	public float critrate;
	public float hitrate;
	public float miss;
	public float mana;
	public float fight_speed;

	public int add_life;
	public int add_attack;
	public int add_defense;
	public int add_power;
	public int add_command;
	public int add_intelligence;
	public float add_critrate;
	public float add_hitrate;
	public float add_miss;
	public float add_mana;
	public float add_fight_speed;

	public CitemInfo[] equipments;
}
