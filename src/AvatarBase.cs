/*
 * Every int property except id passes its new value through Entity.limitValue before the
 * comparison. Values are therefore clamped to the bounds in the Avatar definition, and a change
 * that clamps back to the current value raises nothing. id, PlayerName, sleeping, Position and
 * inventory are stored without clamping. exp and Cur_scene also call the virtual hooks
 * onExpChanged and onCur_sceneChanged after their event, which Avatar overrides to level up and to
 * save the scene. save_all turns the persistent values into one row of quoted strings for
 * SQLTableManager.
 */
using KBEngine;
using UnityEngine; 
using System.Collections.Generic;

/// <summary>
/// 猫的实体基类，按 entity_defs/Avatar 的定义写成：属性改变时发出 Avatar_valueChange_属性名 (带旧值)
/// </summary>
public class AvatarBase : Entity
{	
	/// <summary>
	/// 按定义的存档属性顺序写回 entity_Avatar
	/// </summary>
	public void save_all() {
		// The first value is the encrypted databaseID; id and Position are not written.
		List<string> dataStream = new List<string>();
		dataStream.Add ("'" + GameManager.Encrypt(databaseID.ToString()) + "'");
		dataStream.Add ("'" + GameManager.Encrypt(PlayerName) + "'");
		dataStream.Add ("'" + GameManager.Encrypt(level.ToString()) + "'");
		dataStream.Add ("'" + GameManager.Encrypt(exp.ToString()) + "'");
		dataStream.Add ("'" + GameManager.Encrypt(eat.ToString()) + "'");
		dataStream.Add ("'" + GameManager.Encrypt(healthy.ToString()) + "'");
		dataStream.Add ("'" + GameManager.Encrypt(sleep.ToString()) + "'");
		dataStream.Add ("'" + GameManager.Encrypt(happy.ToString()) + "'");
		dataStream.Add ("'" + GameManager.Encrypt(shit.ToString()) + "'");
		dataStream.Add ("'" + GameManager.Encrypt(coin.ToString()) + "'");
		dataStream.Add ("'" + GameManager.Encrypt(oil.ToString()) + "'");
		dataStream.Add ("'" + GameManager.Encrypt(Cur_scene.ToString()) + "'");
		dataStream.Add ("'" + GameManager.Encrypt(sleeping.ToString()) + "'");
		// inventory is stored as JSON without encryption. EntityManager.toValue reads non-basic
		// types back with JsonData.GetData and decrypts only the basic ones, so both sides agree.
		dataStream.Add ("'" + JsonData.SetData(inventory) + "'");
		// The row is matched by the plain databaseID.
		GetInstance<SQLTableManager>.Instance().upDataAllInfo("entity_Avatar", readXML.EntitysProperityList["Avatar"][true], dataStream, "id", "'" + databaseID.ToString() + "'");
	}

	[SerializeField]
	private int _id;
	public int id
	{
		get
		{
			return _id;
		}
				
		set
		{ 
			int oldval = _id;
			if (_id != value)
			{
				_id = value;
				// Separate from Entity.databaseID, which save_all writes as the key.
				KBEngine.Event.fireOut("Avatar_valueChange_id", new object[]{oldval});
			}
		}
	}

	[SerializeField]
	private string _PlayerName;
	public string PlayerName
	{
		get
		{
			return _PlayerName;
		}
				
		set
		{ 
			string oldval = _PlayerName;
			// Strings compare by value, so changing null to "" counts as a change.
			if (_PlayerName != value)
			{
				_PlayerName = value;
				KBEngine.Event.fireOut("Avatar_valueChange_PlayerName", new object[]{oldval});
			}
		}
	}

	[SerializeField]
	private int _level;
	public int level
	{
		get
		{
			return _level;
		}
				
		set
		{ 
			int oldval = _level;
			// Example: if the definition caps level at 10 and level is already 10, setting 12
			// clamps to 10 and raises no event.
			value = limitValue("level", value);
			if (_level != value)
			{
				_level = value;
				KBEngine.Event.fireOut("Avatar_valueChange_level", new object[]{oldval});
			}
		}
	}

	[SerializeField]
	private int _exp;
	public int exp
	{
		get
		{
			return _exp;
		}
				
		set
		{ 
			int oldval = _exp;
			// Clamped before the comparison. Listeners get the exp event before onExpChanged runs,
			// and a level-up inside it sets exp again, which raises a nested event.
			value = limitValue("exp", value);
			if (_exp != value)
			{
				_exp = value;
				KBEngine.Event.fireOut("Avatar_valueChange_exp", new object[]{oldval});
				onExpChanged(oldval);
			}
		}
	}
	// 经验改变后 (升级在子类里处理)
	protected virtual void onExpChanged(int oldValue) {}

	[SerializeField]
	private int _eat;
	public int eat
	{
		get
		{
			return _eat;
		}
				
		set
		{ 
			int oldval = _eat;
			value = limitValue("eat", value);
			if (_eat != value)
			{
				_eat = value;
				KBEngine.Event.fireOut("Avatar_valueChange_eat", new object[]{oldval});
			}
		}
	}

	[SerializeField]
	private int _healthy;
	public int healthy
	{
		get
		{
			return _healthy;
		}
				
		set
		{ 
			int oldval = _healthy;
			value = limitValue("healthy", value);
			if (_healthy != value)
			{
				_healthy = value;
				KBEngine.Event.fireOut("Avatar_valueChange_healthy", new object[]{oldval});
			}
		}
	}

	[SerializeField]
	private int _sleep;
	public int sleep
	{
		get
		{
			return _sleep;
		}
				
		set
		{ 
			int oldval = _sleep;
			value = limitValue("sleep", value);
			if (_sleep != value)
			{
				_sleep = value;
				KBEngine.Event.fireOut("Avatar_valueChange_sleep", new object[]{oldval});
			}
		}
	}

	[SerializeField]
	private int _happy;
	public int happy
	{
		get
		{
			return _happy;
		}
				
		set
		{ 
			int oldval = _happy;
			value = limitValue("happy", value);
			if (_happy != value)
			{
				_happy = value;
				KBEngine.Event.fireOut("Avatar_valueChange_happy", new object[]{oldval});
			}
		}
	}

	[SerializeField]
	private int _shit;
	public int shit
	{
		get
		{
			return _shit;
		}
				
		set
		{ 
			int oldval = _shit;
			value = limitValue("shit", value);
			if (_shit != value)
			{
				_shit = value;
				KBEngine.Event.fireOut("Avatar_valueChange_shit", new object[]{oldval});
			}
		}
	}

	[SerializeField]
	private int _coin;
	public int coin
	{
		get
		{
			return _coin;
		}
				
		set
		{ 
			int oldval = _coin;
			value = limitValue("coin", value);
			if (_coin != value)
			{
				_coin = value;
				KBEngine.Event.fireOut("Avatar_valueChange_coin", new object[]{oldval});
			}
		}
	}

	[SerializeField]
	private int _oil;
	public int oil
	{
		get
		{
			return _oil;
		}
				
		set
		{ 
			int oldval = _oil;
			value = limitValue("oil", value);
			if (_oil != value)
			{
				_oil = value;
				KBEngine.Event.fireOut("Avatar_valueChange_oil", new object[]{oldval});
			}
		}
	}

	[SerializeField]
	private int _Cur_scene;
	public int Cur_scene
	{
		get
		{
			return _Cur_scene;
		}
				
		set
		{ 
			int oldval = _Cur_scene;
			value = limitValue("Cur_scene", value);
			if (_Cur_scene != value)
			{
				_Cur_scene = value;
				KBEngine.Event.fireOut("Avatar_valueChange_Cur_scene", new object[]{oldval});
				// Runs after the event, so listeners see the new scene before Avatar saves it.
				onCur_sceneChanged(oldval);
			}
		}
	}
	// 所在场景改变后
	protected virtual void onCur_sceneChanged(int oldValue) {}

	[SerializeField]
	private bool _sleeping;
	public bool sleeping
	{
		get
		{
			return _sleeping;
		}
				
		set
		{ 
			bool oldval = _sleeping;
			if (_sleeping != value)
			{
				_sleeping = value;
				KBEngine.Event.fireOut("Avatar_valueChange_sleeping", new object[]{oldval});
			}
		}
	}

	[SerializeField]
	private Vector3 _Position;
	public Vector3 Position
	{
		get
		{
			return _Position;
		}
				
		set
		{ 
			Vector3 oldval = _Position;
			// Unity's Vector3 inequality is approximate, so a move smaller than its tolerance is
			// not stored and raises nothing.
			if (_Position != value)
			{
				_Position = value;
				KBEngine.Event.fireOut("Avatar_valueChange_Position", new object[]{oldval});
			}
		}
	}

	[SerializeField]
	private ITEM_LIST _inventory;
	public ITEM_LIST inventory
	{
		get
		{
			return _inventory;
		}
				
		set
		{ 
			ITEM_LIST oldval = _inventory;
			// Compared by reference, so editing the list's contents in place raises nothing; only
			// assigning another object does.
			if (_inventory != value)
			{
				_inventory = value;
				KBEngine.Event.fireOut("Avatar_valueChange_inventory", new object[]{oldval});
			}
		}
	}

}
