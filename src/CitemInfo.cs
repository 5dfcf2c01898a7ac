/// <summary>
/// An item from the server (NetWorld.getb_item): identity, stats from effectValues (numbers or
/// percentages, hence double), fengmo values, strengthen level and gem holes.
/// </summary>
public class CitemInfo
{
	public string toolIndexName;
	public int myToolId;
	public string name;
	public int count;
	public int quality;
	public int type;
	public int subtype;
	public string tooDesc;

	public double life;
	public double attack;
	public double defense;
	public double power;
	public double command;
	public double intelligence;
	public double hitrate;
	public double critrate;
	public double dodgerate;
	public double fight;
	public double fight_speed;
	public double hurtadd;
	public double hurtavoidance;
	public double resist;
	public double critHurt;

	public int fengmoLevel;
	public CitemInfo fengmoValues;
	public int strengthenLevel;
	public int holeCount;
	public CitemInfo[] holes;
}
