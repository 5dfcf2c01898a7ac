/*
 * Sets up and tears down a 2D battle view. InitBattlerInfo runs four steps in order, waiting for
 * each to finish before the next: it loads the scene backdrop, preloads buff animation clips,
 * instantiates every combatant model and then pushes both sides' info to the battle UI. Combatants
 * share the 18-entry Role array: the attacker's heroes fill slots 0–8 under the "Player" child,
 * and defenders take their pos plus 9 under "Enemy". A separate name-keyed store of effect
 * textures is reference-counted through LoadSkillEffect and DeleteSkillEffect. The clear methods
 * destroy the spawned children, empty the preload caches and reset shared static battle state.
 */
using System.Collections;using System.Collections.Generic;

using EasyMotion2D;
using LitJson;
using UnityEngine;
using System;

using SpriteRenderer = EasyMotion2D.SpriteRenderer;

public class MyActionInfo : MonoBehaviour {
	/// <summary>
	/// Local position of each attacking-side slot, indexed directly by slots 0–8 in SetRoleInfo.
	/// </summary>
	[SerializeField]
	private Vector3[] PlayerPos;
	/// <summary>
	/// Local position of each defending-side slot, indexed by slot minus 9, so EnemyPos[0] serves
	/// slot 9.
	/// </summary>
	[SerializeField]
	private Vector3[] EnemyPos;
	/// <summary>
	/// One entry per battle slot: 0–8 for the attacking side and 9–17 for the defending side.
	/// AllDeleteObj resets all 18 entries to null.
	/// </summary>
	private GameObject[] Role = new GameObject[18];

	/// <summary>
	/// Prefix that LoadInitRole joins with a city folder and a model name to form a role model's
	/// load path.
	/// </summary>
	[SerializeField]
	private string path;
	/// <summary>
	/// Prefix placed before the chosen backdrop name when the scene is loaded.
	/// </summary>
	[SerializeField]
	private string Scence;
	
	/// <summary>
	/// Name of the child under the battler UI that InitBattleRoleInfo finds and gives each
	/// character as its damageMessage.
	/// </summary>
	[SerializeField] private string hitMessage;

	/// <summary>
	/// Loaded backdrop prefab. AllDeleteObj clears it.
	/// </summary>
	private GameObject ScenceObj;
	//buff 
	private Dictionary<int , SpriteAnimationClip> SingleBattleBuffList = new Dictionary<int , SpriteAnimationClip>();  //战斗Buff 预先加载
	private List<SpriteAnimationClip> SingleBattleSkillEffectList = new List<SpriteAnimationClip>();  //战斗技能动画预先加载

	//美术特效单独加载
	public class EffectStore {
		private Texture _tex;
		
		public int reference = 0;	//特效请求中数量
		public string name = string.Empty;
		
		//请求加载该特效
		public Texture texture {
			// Every read of texture adds one to reference, including the null checks made in
			// LoadSkillEffect and DeleteSkillEffect.
			get { 
				reference++;
				return _tex; }
			set { _tex = value;}
		}
	}
	//特效库  name = 特效名
	private Dictionary<string, EffectStore> m_SkillEffectStroage = new Dictionary<string, EffectStore>();
	
	/// <summary>
	/// Clears the main scene first, then waits on each setup stage in turn, so buffs are cached
	/// before any role is built.
	/// </summary>
	public IEnumerator InitBattlerInfo(CBattlerRoleInfo _attacker,CBattlerRoleInfo _defener,string effectTips)
	{
		ClearMainScene();
		
		// Resets the battle camera's draw order before the backdrop loads.
		_System.Instance.BattlerCamera.depth = 0;
		yield return StartCoroutine(InitBattlerScence(_defener.type));
		
		//add get Buff

		yield return StartCoroutine(LoadBattleBuffAndSkillEffect(_attacker,_defener));
		
		yield return StartCoroutine(InitBattleRoleInfo(_attacker,_defener));
		
		// InitBattlerUIInfo is not a coroutine. Yielding its bool result makes the coroutine wait
		// one frame before it finishes.
		yield return InitBattlerUIInfo(_attacker.roleInfo,_defener.roleInfo, effectTips);
	}

	//initbattle
	public IEnumerator InitBattleRoleInfo(CBattlerRoleInfo _attacker,CBattlerRoleInfo _defener){
		// Looked up once here and passed to every character this method builds.
		Transform hit_ = UISystemManager.uiManager.battlerUI.transform.FindChild(hitMessage);
		
		//初始化攻击方
		//先判断参加战斗数量
		int playNum = _attacker.heros.Length;
		#region 角色资源名字
		//add 因为现在只有一个主角  所以这样写
		
		string[] monbers = _System.pubElemt.GetMonbers();
		// Fallback model suffix, used when the armor string matches none of the four cases below.
		string monber = monbers[0];//角色默认是0
		string[] RolePathCity = _System.pubElemt.GetRolePathCity();
		string[] RoleType = _System.pubElemt.GetRoleType();
		
		#endregion
		// Both values carry over between iterations and into the defender loop. If sex or type is
		// neither 1 nor 2, the previous value is reused, or the empty string on the first pass.
		string city_ = string.Empty;
		string name_ = string.Empty;
		// Records the defender type on StartBattart before any model is loaded.
		StartBattart.pvType = _defener.type;
		for(int i = 0; i < playNum;i++)
		{
			CAppearancesRoleInfo hero_ = _attacker.heros[i];
			int id_ = hero_.id;
			// Id 0 marks the main role, whose model is built from the side's roleInfo. Any other
			// id is looked up in the role table.
			if(id_ == 0)
			{
				//player
				//add 角色显示规则
				switch(_attacker.roleInfo.armor)
				{
				// Each known armor string selects monbers[1] through monbers[4].
				case "pijia":
					monber = monbers[1];
					break;
				case "yulinjia":
					monber = monbers[2];
					break;
				case "panlongkai":
					monber = monbers[3];
					break;
				case "longgubaojia":
					monber = monbers[4];
					break;
				}
				
				#region 角色资源配置
				// Sex 1 picks RolePathCity[0] and sex 2 picks RolePathCity[1].
				if(_attacker.roleInfo.sex == 1)
				{
					city_ = RolePathCity[0];
				}
				else if(_attacker.roleInfo.sex == 2)
				{
					city_ = RolePathCity[1];
				}
				
				//判断加载的人物
				if(_attacker.roleInfo.type == 1)
				{
					// The type-to-index mapping is swapped: type 1 uses RoleType[1] and type 2
					// uses RoleType[0]. For example, type 1 with "pijia" armor gives RoleType[1] +
					// monbers[1].
					name_ = RoleType[1] + monber;
				}
				else if(_attacker.roleInfo.type == 2)
				{
					name_ = RoleType[0] + monber;
				}
				#endregion
				// Passes ishero as true together with the side's wingType, so LoadInitRole also
				// attaches a wing when wingType is not -1.
				yield return StartCoroutine(LoadInitRole(hit_,hero_.pos , name_,city_ ,hero_,_attacker.roleInfo.type,_attacker.roleInfo.sex, _attacker.roleInfo.weaponIndex, true , _attacker.roleInfo.wingType));
			
			}
			else
			{
				// GetRoleInfo returns null for an unknown id, and r is used straight away, so
				// every non-zero attacker id must exist in the role table.
				RoleInfo r = GetRoleInfo(id_);
				string city_1 = _System.pubElemt.GetCity(r.city);
				// Type and sex are passed as 0 and ishero keeps its default of false, so no wing
				// is attached.
				yield return StartCoroutine(LoadInitRole(hit_,hero_.pos, r.MoName, city_1 ,hero_,0,0,  hero_.weaponIndex));
			}
		}
		
		//end init attackers

		switch(_defener.type)
		{
		// Types 1 and 5 build defenders the same way as attackers, with each pos shifted by 9 into
		// the enemy half of Role.
		case 1:
		case 5:
			int enemyNum = _defener.heros.Length;
			for(int i = 0; i < enemyNum;i ++ )
			{
				CAppearancesRoleInfo hero_ = _defener.heros[i];
				int id_ = hero_.id;
				if(id_ == 0)
				{
					// Unlike the attacker loop, monber is reset for each defender, so an unmatched
					// armor string falls back to monbers[0] rather than an earlier pick.
					monber =monbers[0];
					switch(_defener.roleInfo.armor)
					{
					case "pijia":
						monber = monbers[1];
						break;
					case "yulinjia":
						monber = monbers[2];
						break;
					case "panlongkai":
						monber = monbers[3];
						break;
					case "longgubaojia":
						monber = monbers[4];
						break;
					}
					if(_defener.roleInfo.sex == 1)
					{
						city_ = RolePathCity[0];
					}
					else if(_defener.roleInfo.sex == 2)
					{
						city_ = RolePathCity[1];
					}
					
					//判断加载的人物
					if(_defener.roleInfo.type == 1)
					{
						name_ = RoleType[1] + monber;
					}
					else if(_defener.roleInfo.type == 2)
					{
						name_ = RoleType[0] + monber;
					}
						// For example, a defender at pos 0 takes slot 9, which SetRoleInfo maps to
						// EnemyPos[0].
						yield return StartCoroutine(LoadInitRole(hit_,hero_.pos + 9, name_,city_ ,hero_,_defener.roleInfo.type ,_defener.roleInfo.sex, _defener.roleInfo.weaponIndex, true, _defener.roleInfo.wingType));
				}
				else
				{
					RoleInfo r = GetRoleInfo(id_);
					string city_1 = _System.pubElemt.GetCity(r.city);
					yield return StartCoroutine(LoadInitRole(hit_,hero_.pos + 9, r.MoName , city_1 ,hero_ ,0,0, hero_.weaponIndex));
				}
			}
			break;
		// Types 2, 6 and 7 load monsters. The monster table, indexed by hero id, supplies each
		// monster's wing name.
		case 2:
		case 6:
		case 7:
			int num_ = _defener.heros.Length;
			for(int i = 0; i < num_; i ++ )
			{
				string wingname = _System.dateBase.monster[_defener.heros[i].id].wingtype;
				if(wingname == string.Empty)
					yield return StartCoroutine(LoadInitMonster(hit_, _defener.heros[i] ,  string.Empty));
				else
					yield return StartCoroutine(LoadInitMonster(hit_, _defener.heros[i] ,  wingname));

			}
			break;
		// Types 3 and 4 load bosses, one coroutine per hero in order.
		case 3:
		case 4:
			int num = _defener.heros.Length;
			for(int i =0; i < num;i++ )
			{
				yield return StartCoroutine(LoadInitBoss(hit_,_defener.heros[i],_defener.type));
			}
			break;
		}
	}

	private IEnumerator InitBattlerScence(int _type)
	{
		//add 根据不同场景而去加载
		string scenceName = string.Empty;
		// Maps the defender type to a backdrop name. Types 5 and 6, and any unlisted type, fall to
		// the default.
		switch(_type)
		{
		case 1:
			scenceName = "Scence0"; 
			break;
		case 2:
			// The duplicate table is indexed by InnerCity.ChengID, and ChooseID is treated as
			// 1-based.
			scenceName = _System.dateBase.duplicate[InnerCity.ChengID][InnerCity.ChooseID -1].background; 
			break;
		case 3:
			scenceName = "Boss_bing"; 
			break;
		case 4:
			scenceName = "Boss_huo"; 
			break;
		
		case 7://跨服boss战
			// A battle_ditu value outside these four cases leaves scenceName empty, so only the
			// Scence prefix is loaded.
			switch(XingXiu_UI.battle_ditu){
			case "baihu":
				scenceName = "dry_plain_2";
				break;
			case "xuanwu":
				scenceName = "Boss_bing";
				break;
			case "zhuque":
				scenceName = "Boss_huo";
				break;
			case "qinglong":
				scenceName = "jungle_4";
				break;
			}
			break;
		default:
			scenceName = "Scence0"; 
			break;
		}
		// The load result is fetched with the same key that was loaded.
		yield return StartCoroutine(UpdateSystem.Load( Scence + scenceName , true ));
		ScenceObj = UpdateSystem.GetLoadResult(Scence + scenceName) as GameObject;
		
		// On a failed load the coroutine ends without a backdrop. InitBattlerInfo still moves on
		// to the next stage.
		if(ScenceObj == null)
		{
			Debug.LogError(Scence + scenceName+ "is null");
			yield break;
		}
		
		GameObject sc = Instantiate(ScenceObj) as GameObject;
		sc.transform.parent = transform;
		sc.transform.localPosition = Vector3.zero;
		sc.transform.localScale = Vector3.one;
		// Named "Scence" so that AllDeleteObj can find and destroy it.
		sc.name="Scence";
	}
	
	/// <summary>
	/// Returns null instead of throwing when the id is missing from the role table.
	/// </summary>
	RoleInfo GetRoleInfo(int _id)
	{
		Dictionary<int, RoleInfo> date_ = _System.dateBase.roleInfo;
		if(!date_.ContainsKey(_id))
		{
			return null;
		}
		return date_[_id];
	}

	/// <summary>
	/// Passes both sides' info to the battle UI and always returns true.
	/// </summary>
	public bool InitBattlerUIInfo(RoleBattlerUI role1Info ,RoleBattlerUI role2Info, string effectTips){
		//set Info
		UISystemManager.uiManager.battlerUI.SetBattlerRoleInfo(role1Info, role2Info, effectTips);
		return true;
	}
	
	/// <summary>
	/// Loads one role model, places it in Role[_pos] and configures it. It then waits for the
	/// weapon to attach and, for a hero with a wing type, the wing.
	/// </summary>
	IEnumerator LoadInitRole(Transform _tran, int _pos, string name, string _city, CAppearancesRoleInfo _hero, int typeHero ,int sex ,string _weaponIndex , bool ishero = false, int wing = -1)
	{
		//add 更换新模型
		string loadPath = path + _city + name;
		
		yield return StartCoroutine( UpdateSystem.Load(loadPath , true));
		
		
		GameObject o =UpdateSystem.GetLoadResult(loadPath) as GameObject;
		
		if(o == null)
		{
			Debug.LogError("path:" + path + "_city" + _city + "name" + name+ "is null");
			yield break;
		}
		
		//预先加载贴图
		for(int i = 0;i < o.transform.GetChildCount();i ++)
		{
			
			// Sets the shader on the loaded prefab's child renderers before the prefab is
			// instantiated.
			Transform tran = o.transform.GetChild(i);
			SpriteRenderer render = tran.GetComponent<SpriteRenderer>();
			if(render != null) 
			{
				render.renderMode.shader = Shader.Find("Easy2D/SoftAdditive");
			}
		}
		// _pos must lie in 0–17. Any model already in this slot reference is overwritten.
		Role[_pos] = Instantiate(o) as GameObject;
		
		// The loaded resource is released once the clone exists.
		UpdateSystem.Unload(loadPath , false );
		
		Transform play_ = Role[_pos].transform;
		// Slots 0–8 belong to the attacking side and slots 9–17 to the defending side.
		if(_pos <= 8)
		{
			//友军
			play_.parent = transform.FindChild("Player");
			SetRoleInfo(play_,_hero,_tran,_pos,typeHero,sex, true, false, _weaponIndex);
		}
		else
		{
			play_.parent = transform.FindChild("Enemy");
			SetRoleInfo(play_,_hero,_tran,_pos,typeHero,sex, false, false, _weaponIndex);
		}

		o = null;
		// Uses the WeaponsList on this object, passing the same path that the model was loaded
		// from.
		yield return StartCoroutine(this.gameObject.GetComponent<WeaponsList>().SetRoleWeapons (play_ , _weaponIndex, path + _city + name));
		if(ishero && wing != -1)
		{
			// The wing type is 1-based. Subtracting 1 gives the Wings_Type value whose name is
			// passed, so wing 1 maps to enum value 0.
			yield return StartCoroutine(_System.battle.battle.transform.GetComponent<WeaponsList>().SetWing(play_, true, ((Wings_Type) (wing - 1)).ToString() , path + _city + name));
		}
	}

	/// <summary>
	/// Wires up a spawned combatant: collision, health bar, behaviour fields, attack type and
	/// weapon quality, then slot position, facing and draw depth.
	/// </summary>
	private void SetRoleInfo(Transform play_,CAppearancesRoleInfo _hero,Transform _tran,int _pos,
	                         int typeHero, int sex ,bool isPlayer ,bool isPve, string weaponIndex = "")
	{
		// Each prefab needs "Role", "Blood" and "Kuang_d" children. CreateCollision skips a
		// missing Role, but the lines after it do not.
		CreateCollision(play_.FindChild("Role"));
		Transform play = play_.FindChild("Role");
		Transform blood = play_.FindChild("Blood");
		Transform kuang_d = play_.FindChild("Kuang_d");
		//blood
		kuang_d.localPosition = new Vector3(-45,220,0);
		// The bar width is the fraction htes / maxhies. For example, 500 of 1000 gives a scale of
		// 0.5. Because this is float division, a maxhies of 0 gives an infinite or NaN scale
		// instead of an error.
		blood.localScale = new Vector3((float)_hero.htes / (float)_hero.maxhies,1,1);
		blood.localPosition = new Vector3(-45,200,0);
		//current

		blood.GetComponent<SpriteRenderer>().depth = 0;
		kuang_d.GetComponent<SpriteRenderer>().depth = 0;

		MyBattlerCharantBeHaviour mbcb = play.GetComponent<MyBattlerCharantBeHaviour>();
		
		// CreateRoleEffect returns null when its resource is missing, and that null is handed on
		// to the behaviour.
		mbcb.SetBuffTransform(CreateRoleEffect(play_  , _pos));

		mbcb.damageMessage = _tran;
		mbcb.hero = _hero;
		mbcb.sex = sex;
		mbcb.typeHero = typeHero;
		mbcb.curBlood = _hero.htes;
		mbcb.curfight = _hero.fight;
		mbcb.isplayer = isPlayer;
		mbcb.id = _hero.id;
		Debug.Log(isPve);
		// For monsters, Atk_Type comes from the monster table. Otherwise it comes from the role
		// table for non-zero ids. A main role of type 1 gets 1, and any other main role keeps the
		// existing value.
		if(isPve)
		{
			Debug.Log(_System.dateBase.monster[_hero.id].Atk_Type);
			mbcb.Atk_Type = _System.dateBase.monster[_hero.id].Atk_Type;
			
		}
		else
		{
			if(_hero.id != 0)
			{
				mbcb.Atk_Type = _System.dateBase.roleInfo[_hero.id].Atk_Type;
			}
			else
			{
				if(typeHero == 1)
				{
					mbcb.Atk_Type = 1;
				}
			}
		}
		
		//add weaponType
		if( weaponIndex !=string.Empty)
		{
			// An unknown weapon key is only logged, and weaponQuality keeps its current value. An
			// empty key skips this check entirely.
			if(!_System.dateBase.weaponinfo.ContainsKey(weaponIndex))
			{
				Debug.LogError("武器出错，检查配置表" + weaponIndex);
				
			}
			else
			{
				WeaponsInfo weapon = _System.dateBase.weaponinfo[weaponIndex];
				mbcb.weaponQuality = weapon.quality;
			}
		}
		
		SpriteRenderer materail = play.GetComponent<SpriteRenderer>();
		// Enemy slots are mirrored on x and use side-relative indexes. For example, slot 11 is
		// placed at EnemyPos[2], named "2", and draws with GetRoleLater(2).
		if(_pos > 8)
		{
			//set localposition depth
			play_.transform.localPosition = EnemyPos[_pos - 9];
			play_.transform.localScale = new Vector3(-1,1,1);
			materail.depth = _System.pubElemt.GetRoleLater(_pos -9);
			play_.transform.name = (_pos -9).ToString();
		}
		else
		{	
			play_.transform.localPosition = PlayerPos[_pos];
			play_.transform.localScale = Vector3.one;
			materail.depth = _System.pubElemt.GetRoleLater(_pos);
			play_.transform.name = _pos.ToString();
		}
		
		// A fight value of 100 or more triggers SetBlue(0).
		if(_hero.fight >=100)
		{
			mbcb.SetBlue(0);
		}
		
	}
	
	//boss set 
	private void SetBossInfo(Transform play_,CAppearancesRoleInfo _hero,Transform _tran,int _pos,
	                         int typeHero ,bool isPlayer)
	{
		// Boss variant of SetRoleInfo. It uses a wider bar and a fixed position at 1.5 scale, and
		// it sets no depth, sex, attack type or weapon.
		CreateCollision(play_.FindChild("Role"));
		Transform play = play_.FindChild("Role");
		Transform blood = play_.FindChild("Blood");
		Transform kuang_d = play_.FindChild("Kuang_d");
		//blood
		kuang_d.localPosition = new Vector3(-105.1f,341.62f,0);
		// The bar is tripled in width. For example, 600 of 1000 gives a scale of 1.8.
		blood.localScale = new Vector3((float)_hero.htes / (float)_hero.maxhies*3,1.5f,1);
		blood.localPosition = new Vector3(-109.6f,309,0);
		//current
		MyBattlerCharantBeHaviour mbcb = play.GetComponent<MyBattlerCharantBeHaviour>();
		
		mbcb.SetBuffTransform(CreateRoleEffect(play_ ,_pos));
		
		mbcb.damageMessage = _tran;
		mbcb.hero = _hero;
		mbcb.typeHero = typeHero;
		//change
		mbcb.curBlood = _hero.htes;
		mbcb.curfight = _hero.fight;
		mbcb.isplayer = isPlayer;
		mbcb.id = _hero.id;
		//add isBoss
		mbcb.isBoss = true;
		
		SpriteRenderer materail = play.GetComponent<SpriteRenderer>();
		//set localposition depth
		play_.transform.localPosition = new Vector3(300,-180,0);
		play_.transform.localScale = new Vector3(-1.5f,1.5f,1);
		play_.transform.name = (_pos -9).ToString();
		
	}
	
	/// <summary>
	/// Loads Monster
	/// </summary>
	private IEnumerator LoadInitMonster(Transform _tran,CAppearancesRoleInfo _hero ,string wingtype = "")
	{
		//add 得到nature
		string path = _System.dateBase.monster[_hero.id].mod;
		// This local path is the monster's mod path from the table. It hides the serialized path
		// field, so no prefix is added.
		yield return StartCoroutine( UpdateSystem.Load(path , true));
		
		
		
		
		GameObject o = UpdateSystem.GetLoadResult(path) as GameObject;
		
		if(o == null)
		{
			Debug.LogError(path +"is null");
			yield break;
		}
	
		
        // The wing is attached to the clone once it is created below.
		
		
		//预先加载贴图
		for(int i = 0;i < o.transform.GetChildCount();i ++)
		{
			Transform tran = o.transform.GetChild(i);
			SpriteRenderer render = tran.GetComponent<SpriteRenderer>();
			if(render != null) 
			{
				
				render.renderMode.shader = Shader.Find("Easy2D/SoftAdditive");
			}
		}
		//创建怪物
		Role[_hero.pos + 9] = Instantiate(o) as GameObject;
		//resource
		Role[_hero.pos + 9].transform.parent = transform.FindChild("Enemy");
		// Passed as PvE with type and sex 0 and no weapon key, so the attack type comes from the
		// monster table and the weapon check is skipped.
		SetRoleInfo(Role[_hero.pos + 9].transform , _hero ,_tran , _hero.pos + 9 ,0,0, false , true);
        if (wingtype != string.Empty)
        {
            // The wing is attached with an empty model path, unlike role wings, which receive the
            // model's load path.
            yield return StartCoroutine(_System.battle.battle.transform.GetComponent<WeaponsList>().SetWing(Role[_hero.pos + 9].transform, true, wingtype, string.Empty));
        }
		o = null;
		
		yield break;
	}
	
	/// <summary>
	/// Loads a world boss for type 3 or an army boss for type 4. Any other type leaves bossName
	/// empty.
	/// </summary>
	private IEnumerator LoadInitBoss(Transform _tran,CAppearancesRoleInfo _hero ,int type)
	{
		//resource
		string bossName = string.Empty;
		switch(type)
		{
		case 3:
			bossName = _System.dateBase.WorldbossInfo[_hero.id].modPath;
			break;
		case 4:
			bossName = _System.dateBase.ArmybossInfo[_hero.id].modPath;
			break;
		}
		
		yield return StartCoroutine(UpdateSystem.Load(bossName , true));
		GameObject o = UpdateSystem.GetLoadResult(bossName) as GameObject;
		if(o == null)
		{
			Debug.LogError(path +"is null");
			yield break;
		}
		//boss 不加载模型材质  直接产生作用
		Role[_hero.pos + 9] = Instantiate(o) as GameObject;
		// Boss models skip the shader pass and are parented straight under "Enemy".
		Role[_hero.pos + 9].transform.parent = transform.FindChild("Enemy");
		SetBossInfo(Role[_hero.pos + 9].transform, _hero,_tran , _hero.pos + 9,0,false);
		o = null;
		
	
	}
	
	/// <summary>
	/// Builds a "Buff" object on layer 12 with a Buff component, offset by (1,1,1), and places a
	/// Morale instance under it.
	/// </summary>
	private void CreateBuffBase(Transform _parent , int _pos)
	{
		GameObject go  = new GameObject();
		go.layer = 12;
		go.name = "Buff";
		go.transform.parent = _parent;
		go.transform.localPosition = Vector3.one;
		go.transform.localScale = Vector3.one;
		go.AddComponent<Buff>();
		GameObject buff_=Resources.Load("Buff/public/Morale")as GameObject;
		GameObject gobuff = Instantiate( buff_.gameObject) as GameObject;
		gobuff.transform.parent = go.transform;
		gobuff.name = "Morale";
		
	}
	
	
		//士气
	private void CreateMorale(Transform _parent , int _pos)
	{
		// Same construction as CreateBuffBase, except that the holder object is named "Morale".
		GameObject go  = new GameObject();
		go.layer = 12;
		go.name = "Morale";
		go.transform.parent = _parent;
		go.transform.localPosition = Vector3.one;
		go.transform.localScale = Vector3.one;
		go.AddComponent<Buff>();
		GameObject buff_=Resources.Load("Buff/public/Morale") as GameObject;
		GameObject gobuff = Instantiate( buff_.gameObject) as GameObject;
		gobuff.transform.parent = go.transform;
		gobuff.name = "Morale";
		
	}
	/// <summary>
	/// Creates the collision.battle role physical simulation
	/// </summary>
	/// <param name="_play">_play.</param>
	private void CreateCollision(Transform _play)
	{
		// Roles without a "Role" child get no collision component.
		if(_play == null)return;
		CollisionComponent cc = _play.gameObject.AddComponent<CollisionComponent>();
		cc.type = CollisionType.Dynamic;
	}
	
	/// <summary>
	/// Destroy takes effect at the end of the frame, so each child count stays valid while the
	/// loops index through the children. The "Player" and "Enemy" children must exist.
	/// </summary>
	public bool AllDeleteObj()
	{
		Transform play_ = transform.FindChild("Player");
		Transform enemy_ = transform.FindChild("Enemy");
		if(transform.FindChild("Scence") != null)
		{
			Destroy(transform.FindChild("Scence").gameObject);
		}
		int num = play_.GetChildCount();
		for(int i = 0; i < num;i++)
		{
			Destroy(play_.GetChild(i).gameObject);
		}
		num = enemy_.GetChildCount();
		for(int i = 0 ; i < num;i++)
		{
			Destroy(enemy_.GetChild(i).gameObject);
		}
		ScenceObj = null;
		// Clears all 18 slot references so no destroyed object stays reachable through Role.
		for(int i = 0; i < 18;i++)
		{
			Role[i] = null;
		}

		// Asks the UI manager to release its assets once the models are gone.
		UISystemManager.uiManager.ReleaseAsset();
		return true;
	}
	//清除场上的人
	public bool ClearScenceRole()
	{
		// Hands each combatant to the UI manager's DestroyResources instead of calling Destroy.
		// The backdrop and the Role entries are left as they are.
		Transform play_ = transform.FindChild("Player");
		Transform enemy_ = transform.FindChild("Enemy");
		
		int num = play_.GetChildCount();
		for(int i = 0; i < num;i++)
		{
			UISystemManager.uiManager.DestroyResources(play_.GetChild(i).gameObject);
		}
		num = enemy_.GetChildCount();
		for(int i = 0 ; i < num;i++)
		{
			UISystemManager.uiManager.DestroyResources(enemy_.GetChild(i).gameObject);
		}
		return true;
	}
	
	//create effect
	private Buff CreateRoleEffect( Transform _parent , int _pos)
	{
		// Instantiates the role effect under the combatant and hides every child's animation and
		// renderer. For enemy slots, the "Child_itselfBatttleEffect" child is also mirrored on x.
		// Every child needs both components.
		GameObject effect_ = Resources.Load("Buff/public/RoleEffect") as GameObject;
		if(effect_ != null)
		{
			//roleEffect
			GameObject go  = Instantiate(effect_.gameObject) as GameObject;
			go.transform.parent = _parent;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			go.name = "RoleEffect";
			
			Transform nextAnim = go.transform;
			int num = nextAnim.GetChildCount();
			for(int i = 0; i < num;i ++)
			{
				if(_pos > 8 && nextAnim.GetChild(i).name == "Child_itselfBatttleEffect")
				{
					nextAnim.GetChild(i).localScale = new Vector3(-1,1,1);
				}
				nextAnim.GetChild(i).GetComponent<SpriteAnimation>().enabled = false;
				nextAnim.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
			}
			
		 	// Returns the Buff on the effect's root, or null if the root has none.
		 	return go.GetComponent<Buff>();
		}
		return null;
	}

	#region 美术特效和buff特效的预先加载

		/// <summary>
		/// Loads the battle buff and skill effect.
		/// </summary>
		/// <returns>The battle buff and skill effect.</returns>
		/// <param name="_attacker">_attacker.</param>
		/// <param name="_defener">_defener.</param>
		private IEnumerator LoadBattleBuffAndSkillEffect(CBattlerRoleInfo _attacker, CBattlerRoleInfo _defener)
		{
			// For each combatant, finds its skill, then that skill's buff, and loads the buff clip
			// only when buffID and isBuff are both non-zero.
			int attCount = _attacker.heros.Length;	//攻击方数量

			for (int k = 0; k < attCount; k++) {
				int heroID = _attacker.heros[k].id;
				int skillID = 0;
				if(heroID != 0)
				{	
					skillID = _System.dateBase.roleInfo[heroID].skillId;
				}
				else
				{
					//主角
					if(_attacker.roleInfo.type == 1)
					{
						// A main role of type 1 uses skill 47, and any other type uses 46.
						skillID = 47;
					}
					else
					{
						skillID = 46;
					}
				}
				//判断buffid
				int buffID = _System.dateBase.skillInfo[skillID].buffID;
				if(buffID != 0)
				{
					buffInfo  _info = _System.dateBase.buffinfo[buffID];
					if(_info.isBuff != 0)
					{
						// The clip loads again even if its ID is already cached. The cache keeps
						// the first one.
						yield return StartCoroutine(UpdateSystem.Load("Buff/" + _info.buffName , true));
						SpriteAnimationClip clip = UpdateSystem.GetLoadResult("Buff/" + _info.buffName) as SpriteAnimationClip;
						AddSingleBattleBuff(_info.ID , clip);
					}
				}
			}
			
			//防守方
			int defCount = _defener.heros.Length;
			for (int i = 0; i < defCount; i++) {
				int heroID = _defener.heros[i].id;
				int skillID = 0;
				
				//判断类型
				switch(_defener.type)
				{
					case 1:
					case 5:
						if(heroID != 0)
						{	
							skillID = _System.dateBase.roleInfo[heroID].skillId;
						}
						else
						{
							//主角
							if(_defener.roleInfo.type == 1)
							{
								skillID = 47;
							}
							else
							{
								skillID = 46;
							}
						}
						break;
					case 2:
					case 6:
					case 7:
						skillID = _System.dateBase.monster[heroID].skillID;
						break;
					case 3:
						break;
					case 4:
						break;
				}
				if(skillID != 0)
				{
					int buffID = _System.dateBase.skillInfo[skillID].buffID;
					if(buffID != 0)
					{
						buffInfo  _info = _System.dateBase.buffinfo[buffID];
						if(_info.isBuff != 0)
						{
							yield return StartCoroutine(UpdateSystem.Load("Buff/" + _info.buffName , true));
							SpriteAnimationClip clip = UpdateSystem.GetLoadResult("Buff/" + _info.buffName) as SpriteAnimationClip;
							AddSingleBattleBuff(_info.ID , clip);
						}
					}
				}
				
			}

			yield break;
		}

		/// <summary>
		/// Adds the battle buff.
		/// </summary>
		/// <param name="buffId">Buff identifier.</param>
		/// <param name="clip">Clip.</param>
		private void AddSingleBattleBuff(int buffId , SpriteAnimationClip clip)
		{
			// The first clip stored for an ID wins. A null clip from a failed load is stored as
			// well.
			if(SingleBattleBuffList.ContainsKey(buffId))
			{
				return;
			}
			SingleBattleBuffList[buffId] = clip;
		}	
	
		/// <summary>
		/// Gets the battle buff list.
		/// </summary>
		/// <returns>The battle buff list.</returns>
		public Dictionary<int , SpriteAnimationClip> GetSingleBattleBuffList()
		{
			// Returns the live dictionary, so a caller's changes affect this cache.
			return SingleBattleBuffList;	
		}


		/// <summary>
		/// Clears the battle buff.
		/// </summary>
		public void ClearBattleBuff()
		{
			// Empties both preload caches, then asks the UI manager to release assets.
			SingleBattleBuffList.Clear();
			SingleBattleSkillEffectList.Clear();
			UISystemManager.uiManager.ReleaseAsset();
		}

		/// <summary>
		/// Adds the single battle skill effect.
		/// </summary>
		/// <param name="clip">Clip.</param>
		private void AddSingleBattleSkillEffect( SpriteAnimationClip clip )
		{
			// Recreates the list if it was set to null, so adding never throws on a missing list.
			if(SingleBattleSkillEffectList == null)
			{
				SingleBattleSkillEffectList = new List<SpriteAnimationClip>();
			}
			if(SingleBattleSkillEffectList.Contains(clip))
			{
				return ;
			}
			SingleBattleSkillEffectList.Add(clip);
		}
	
		/// <summary>
		/// Gets the single battle skill effect list.
		/// </summary>
		/// <returns>The single battle skill effect list.</returns>
		public List<SpriteAnimationClip> GetSingleBattleSkillEffectList()
		{
			return SingleBattleSkillEffectList;
		}

	#endregion

	public bool set_clear()
	{
		// Wraps AllDeleteObj and always returns true.
		AllDeleteObj();
		return true;
	}

	/// <summary>
	/// Clears all battle info.
	/// </summary>
	/// <returns><c>true</c>, if all battle info was cleared, <c>false</c> otherwise.</returns>
	public bool ClearAllBattleInfo()
	{
		//清除战斗对象
		MyBattlerCharantBeHaviour.characters.Clear();
		// Drops the shared static character list and the current target before the battle objects
		// are destroyed.
		MyBattlerCharantBeHaviour.Target = null;
		//battle Clear
		m_SkillEffectStroage.Clear();	//美术资源
		_System.battle.battle.Clear();
		_System.battle.battle.transform.GetComponent<WeaponsList>().ClearResource();

		// ClearBattleBuff and AllDeleteObj each call ReleaseAsset, so it runs twice in this
		// sequence.
		ClearBattleBuff();
		AllDeleteObj();
		_System.netWorld.ClearBattleInfo();
		// The reward panel is reset only when it exists.
		if(UISystemManager.uiManager.battleReward != null)
		{
			UISystemManager.uiManager.battleReward.SetCRewardNull();
		}
		
		return true;
	}

	/// <summary>
	/// type selects both the backdrop and the loader: 1 and 5 load roles, 2, 6 and 7 load monsters,
	/// and 3 and 4 load bosses.
	/// </summary>
	public class CBattlerRoleInfo
	{
		public int type;
		public RoleBattlerUI roleInfo;
		public CAppearancesRoleInfo[] heros;
	}
	
	public struct CAppearancesRoleInfo
	{
		/// <summary>
		/// 0 marks the main role. Other values key the role, monster or boss tables, depending on
		/// the side's type.
		/// </summary>
		public int id;
		public long htes;
		public long maxhies;
		public double fight;
		public int quality;
		/// <summary>
		/// Position within the side, from 0 to 8. Defenders are stored at pos + 9.
		/// </summary>
		public int pos;
		//add
		public int level;
		public string weaponIndex;
	}
	
	public struct RoleBattlerUI
	{
		public string name;
		public int sex;
		//user type (1,2,3)对应战士法师射手
		public int type;
		public string hearder;
		public int level;
		public int skill;
		public string weaponIndex;
		/// <summary>
		/// Matched against four fixed strings to choose the model suffix. Any other value uses the
		/// default.
		/// </summary>
		public string armor;
		public int trinket1;
		public int trinket2;
		public int[]  buffIds;
		public string[] buffMsgs;
		public int speed;
		public int wingType;
	}

	/// <summary>
	/// An empty or null name is ignored. A first request stores the entry only if the texture
	/// loads, so failed names are retried on the next call. Repeat requests add one to the count.
	/// </summary>
	public void LoadSkillEffect( string name )
	{
		if(name == null || name.Length <= 0)
		{
			return ;
		}
		if(!m_SkillEffectStroage.ContainsKey(name))
		{	
			EffectStore curEffect = new EffectStore();
			curEffect.name =  name;
			
			string fileNamePath = name;
			curEffect.texture = Resources.Load(fileNamePath) as Texture;
			if(curEffect.texture != null)
			{
				// Overwrites the count raised by the null check above, so a new entry starts at
				// exactly 1.
				curEffect.reference = 1;
				m_SkillEffectStroage[name] = curEffect;
			}
		}
		else
		{
			m_SkillEffectStroage[name].reference++;
		}
	}
	
	//删除美术特效
	public void DeleteSkillEffect( string name )
	{
		// Subtracts one and unloads at zero or below. For example, two LoadSkillEffect calls
		// followed by two deletes unload the texture on the second delete.
		if(name != null && name.Length > 0)
		{
			if(m_SkillEffectStroage.ContainsKey(name) 
			   && m_SkillEffectStroage[name] != null)
			{		
				m_SkillEffectStroage[name].reference--;
				if(m_SkillEffectStroage[name].reference <= 0)
				{
					Debug.Log("unload texture " + name);
					// This read raises the count again, but the entry is removed immediately
					// afterwards.
					if(m_SkillEffectStroage[name].texture != null)
					{
						Resources.UnloadAsset(m_SkillEffectStroage[name].texture);
					}
					m_SkillEffectStroage.Remove(name);
				}
			}
		}
	}	

	//战斗结束显示之前界面
	public void ClearMainScene(){
		//为清除战斗中创的建的系统做的特定徐清除

		if(_System.scence != null){            
			// Destroys the main scene object and clears the static references to it, its camera,
			// the scene manager and the building.
			GameObject.Destroy(_System.scence.gameObject);
		}
		//destroy camera
		_System.Instance.ScenceCamera = null;
		_System.scence = null;
		//destroy scenceManager
		ScenceManager.Instation = null;
		//destroy building
		ScenceManager.Building = null;
		
		//crealoadList
		BeginnersguideManager.loadList.Clear();
		
		// Runs last, after those references are cleared, so the assets they held can be unloaded.
		Resources.UnloadUnusedAssets();
	}


}
