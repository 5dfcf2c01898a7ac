/*
 * Turns CSV bytes into typed rows and builds lookup tables from them. CsvImporter reflects over
 * the public fields of T and collects each ColumnMappingAttribute. It hands every attribute the
 * header row, then creates one T per data row and lets every attribute write its column into that
 * object. DataBase runs this in Awake for each assigned TextAsset and copies the rows into
 * dictionaries keyed by an id column. It then clears each asset field, so only the dictionaries
 * stay in use after Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using Kent.Boogaart.KBCsv;
using System.IO;


/// <summary>
/// 游戏配置表的基类
/// </summary>
public static class CsvImporter
{
    /// <summary>
    /// 解析
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="data"></param>
    /// <returns></returns>
    public static T[] Parser<T>(byte[] data)
    {
        // The attribute list is built once per call and the same list is applied to every row, so
        // all rows are filled from the same set of fields.
        ColumnMappingAttribute[] handles = GetFieldHandles(typeof(T));
  
        StreamReader reader = new StreamReader(new MemoryStream(data));

        using (var csvReader = new CsvReader(reader))
        {
            // The first line is read as the header, and every attribute gets it through Init
            // before any data row is parsed, so ParseTo can use whatever Init took from it.
            var headerRecord = csvReader.ReadHeaderRecord();

            foreach (var handle in handles)
            {
                handle.Init(headerRecord);
            }

            var resultList = new List<T>();
            DataRecord record;
            // ReadDataRecord returns null after the last row, so a file that holds only a header
            // gives an empty array.
            while ((record = csvReader.ReadDataRecord()) != null)
            {
                // T needs a public parameterless constructor; Activator.CreateInstance<T> throws
                // when there is none.
                var item = System.Activator.CreateInstance<T>();
                foreach (var handle in handles)
                {
                    handle.ParseTo(record, item);
                }
                resultList.Add(item);
            }

            return resultList.ToArray();
        }
    }

    private static ColumnMappingAttribute[] GetFieldHandles(System.Type type)
    {
        // GetFields() with no binding flags returns public fields only, so a private field that
        // carries the attribute is never filled.
        System.Reflection.FieldInfo[] fieldInfos = type.GetFields();
        List<ColumnMappingAttribute> result = new List<ColumnMappingAttribute>();
        foreach (var fieldInfo in fieldInfos)
        {
            if (System.Attribute.IsDefined(fieldInfo, typeof(ColumnMappingAttribute)))
            {
                var mapper = (ColumnMappingAttribute)System.Attribute.GetCustomAttribute(fieldInfo, typeof(ColumnMappingAttribute));
                // The attribute is told which field it writes, because an attribute instance does
                // not know by itself which member it decorates.
                mapper.TargetField = fieldInfo;
                result.Add(mapper);
            }
        }
        return result.ToArray();
    }
}


public class DataBase : MonoBehaviour
{
	/// <summary>
	/// Each table has three parts: a TextAsset assigned in the Inspector, an array filled from it
	/// in Awake, and the dictionary that other code reads.
	/// </summary>
	public Dictionary<int, RoleInfo> roleInfo = new Dictionary<int, RoleInfo>();
	public TextAsset roleInfoAsset;
	public RoleInfo[] _roleInfo;

	public Dictionary<int, SkillInfo> skillInfo=new Dictionary<int, SkillInfo>();
	public TextAsset skillInfoAsset;
	public SkillInfo[] _skillInfo;

	/// <summary>
	/// Unlike the other tables, this one maps an id to every row that has that id, not to a single
	/// row.
	/// </summary>
	public Dictionary<int, List<DuplicateInfo>> duplicate = new Dictionary<int,List<DuplicateInfo>>();
	public TextAsset duplicateAsset;
	public DuplicateInfo[] _duplicate;

	public TextAsset tools;
	public Tools[] _toolInfo;
	/// <summary>
	/// Items are keyed by their string index column, not by a number.
	/// </summary>
	public Dictionary<string,Tools> toolinfo=new Dictionary<string, Tools>();


	public Dictionary<int, MonsterInfo> monster = new Dictionary<int, MonsterInfo>();
	public TextAsset monsterAsset;
	public MonsterInfo[] _monster;

	public Dictionary<int, buffInfo> buffinfo = new Dictionary<int, buffInfo>();
	public TextAsset buffAsset;
	public buffInfo[] _buffinfo;

	public Dictionary<string, WeaponsInfo> weaponinfo = new Dictionary<string, WeaponsInfo>();
	//武器表
	public TextAsset weaponAsset;
	public WeaponsInfo[] _weaponinfo;


    public Dictionary<string, instruction> instruction_info = new Dictionary<string, instruction>();

    public TextAsset instruction;
    public instruction[] _instruction_info;

	//World boss
	public Dictionary<int,BossInfo>WorldbossInfo=new Dictionary<int, BossInfo>();
	public TextAsset WorldbossInfoAsset;
	public BossInfo[] _WorldbossInfo;

	public Dictionary<int,BossInfo>ArmybossInfo=new Dictionary<int, BossInfo>();
	public TextAsset ArmybossInfoAsset;
	public BossInfo[] _ArmybossInfo;
	//文心表
	public Dictionary<int,WarmmingInfo> warmming=new Dictionary<int,WarmmingInfo>();
	public TextAsset warmmingAsset;
	public WarmmingInfo[] _warmming;

	public Dictionary<int, ExternalBuffInfo> externBuff = new Dictionary<int, ExternalBuffInfo>();
	public TextAsset externBuffAsset;
	public ExternalBuffInfo[]  _externBuff;

	/// <summary>
	/// Every asset must be assigned. A missing one throws at .bytes, and every table after it in
	/// this order stays empty.
	/// </summary>
	void Awake()
	{
		_roleInfo = CsvImporter.Parser<RoleInfo>(roleInfoAsset.bytes);
		foreach (RoleInfo dataSetting in _roleInfo)
		{
			// A row with a repeated id is skipped, so the first one in the file wins; for example,
			// two rows with id 5 leave the earlier one in roleInfo.
			if (roleInfo.ContainsKey(dataSetting.id)) continue;
			roleInfo.Add(dataSetting.id, dataSetting);
		}
		// Clearing these fields leaves the dictionary as the only reference this component keeps
		// to the parsed roles.
		roleInfoAsset = null;
		_roleInfo = null;



		_skillInfo = CsvImporter.Parser<SkillInfo>(skillInfoAsset.bytes);
		foreach (SkillInfo _skillsetting in _skillInfo)
		{
			if (skillInfo.ContainsKey(_skillsetting.skillID)) continue;
			skillInfo.Add(_skillsetting.skillID, _skillsetting);
		}

		skillInfoAsset = null;
		_skillInfo = null;

		_duplicate = CsvImporter.Parser<DuplicateInfo>(duplicateAsset.bytes);

		// Groups rows by id in file order. For example, rows (id 1, level 1), (id 1, level 2) and
		// (id 2, level 1) give duplicate[1] two entries and duplicate[2] one entry.
		foreach (var item in _duplicate)
		{
			List<DuplicateInfo> list;
			if (!duplicate.TryGetValue(item.id, out list))
			{
				list = new List<DuplicateInfo>();
				duplicate.Add(item.id, list);
			}
			list.Add(item);
		}
		duplicateAsset = null;
		_duplicate = null;


		_toolInfo = CsvImporter.Parser<Tools>(tools.bytes);
		foreach (Tools _toolsetting in _toolInfo)
		{
			// Keyed by the item index string; when an index repeats, the first row wins.
			if (toolinfo.ContainsKey(_toolsetting.suoyin)) continue;
			toolinfo.Add(_toolsetting.suoyin, _toolsetting);
		}
		tools = null;
		_toolInfo = null;


		_monster = CsvImporter.Parser<MonsterInfo>(monsterAsset.bytes);
		foreach (MonsterInfo _monstersetting in _monster)
		{
			if (monster.ContainsKey(_monstersetting.id)) continue;
			monster.Add(_monstersetting.id, _monstersetting);
		}
		monsterAsset = null;
		_monster = null;


		_buffinfo = CsvImporter.Parser<buffInfo>(buffAsset.bytes);
		foreach (buffInfo _buffsetting in _buffinfo)
		{
			if (buffinfo.ContainsKey(_buffsetting.ID)) continue;
			buffinfo.Add(_buffsetting.ID, _buffsetting);
		}
		buffAsset = null;
		_buffinfo = null;


		_weaponinfo = CsvImporter.Parser<WeaponsInfo>(weaponAsset.bytes);
		foreach (WeaponsInfo _weaponsinfo in _weaponinfo)
		{
			// Weapons are keyed by their weaponindex string, which is the key WeaponsList uses for
			// its lookups.
			if (weaponinfo.ContainsKey(_weaponsinfo.weaponInfo)) continue;
			weaponinfo.Add(_weaponsinfo.weaponInfo, _weaponsinfo);

		}
		weaponAsset = null;
		_weaponinfo = null;


        _instruction_info = CsvImporter.Parser<instruction>(instruction.bytes);
        foreach (instruction _weaponsinfo in _instruction_info)
        {
            if (instruction_info.ContainsKey(_weaponsinfo.scence_id)) continue;
            instruction_info.Add(_weaponsinfo.scence_id, _weaponsinfo);

        }
        instruction = null;
        _instruction_info = null;

		//world boss
		_WorldbossInfo=CsvImporter.Parser<BossInfo>(WorldbossInfoAsset.bytes);
		foreach(BossInfo _bossInfoSetting in _WorldbossInfo)
		{
			if(this.WorldbossInfo.ContainsKey(_bossInfoSetting.ID))continue;
			this.WorldbossInfo.Add(_bossInfoSetting.ID,_bossInfoSetting);
		}
		WorldbossInfoAsset=null;
		_WorldbossInfo=null;

		_ArmybossInfo=CsvImporter.Parser<BossInfo>(ArmybossInfoAsset.bytes);
		foreach(BossInfo _bossInfoSetting in _ArmybossInfo)
		{
			if(this.ArmybossInfo.ContainsKey(_bossInfoSetting.ID))continue;
			ArmybossInfo.Add(_bossInfoSetting.ID,_bossInfoSetting);
		}
		ArmybossInfoAsset=null;
		_ArmybossInfo=null;
		//文心表

		_warmming=CsvImporter.Parser<WarmmingInfo>(warmmingAsset.bytes);
		foreach(WarmmingInfo _warming in _warmming)
		{
			if(this.warmming.ContainsKey(_warming.id))continue;
			this.warmming.Add(_warming.id,_warming);
		}
		warmmingAsset=null;

		//额外BuffInfo
		_externBuff=CsvImporter.Parser<ExternalBuffInfo>(externBuffAsset.bytes);
		foreach(var bufflData in _externBuff)
		{
			if(externBuff.ContainsKey(bufflData.id))continue;
			externBuff.Add(bufflData.id,bufflData);
		}
		externBuffAsset=null;
		_externBuff=null;
	}
}
