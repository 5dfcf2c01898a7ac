/// <summary>
/// A hero (general) from the server (NetWorld.GetHeroDate): base stats, bonuses, requirements
/// and the lianhun changes.
/// </summary>
public class CHero
{
	public int id;
	public string name;
	public string head;
	public string des;
	public int quality;
	public int _type;
	public int weaponType;
	public int skill;
	public int speed;
	public bool inWar;
	public int fosterPinJie;

	public int level;
	public int defaultLevel;
	public int exp;
	public int maxexp;
	public int requireLevel;
	public int requireReputation;
	public long requireJianghun;

	public int hitPoint;
	public int attack;
	public int defense;
	public int power;
	public int command;
	public int intelligence;
	public float critrate;
	public float hitrare;
	public float miss;
	public float mana;
	public float fight_speed;
	public int maxPower;
	public int maxCommand;
	public int maxIntelligence;

	/// <summary>
	/// Bonuses are stored apart from the base stats above. This class never adds them together, so
	/// each reader must combine them itself.
	/// </summary>
	public int add_hitPoint;
	public int add_attack;
	public int add_defense;
	public int add_power;
	public int add_command;
	public int add_intelligence;
	public float add_critrate;
	public float add_hitrare;
	public float add_miss;
	public float add_mana;
	public float add_fight_speed;

	/// <summary>
	/// Changes to the three stats above that also have a max value (command, power, intelligence).
	/// </summary>
	public int changCommand;
	public int changPower;
	public int changIntelligence;
}
