/*
 * Each setter stores the value and raises Account_valueChange_<name> with the old value only when
 * the value really changes, so assigning the same value is silent. save_all writes the account's
 * persistent values back to entity_Account.
 */
using KBEngine;
using UnityEngine; 
using System.Collections.Generic;

/// <summary>
/// 账号实体：记着这个账号的猫 (Avatar) 和地图 (Space) 的数据库id
/// </summary>
public class Account : Entity
{	
	/// <summary>
	/// Values are added in the order databaseID, avatarDBID, spaceDBID, each encrypted and wrapped
	/// in single quotes.
	/// </summary>
	public void save_all() {
		List<string> dataStream = new List<string>();
		dataStream.Add ("'" + GameManager.Encrypt(databaseID.ToString()) + "'");
		dataStream.Add ("'" + GameManager.Encrypt(avatarDBID.ToString()) + "'");
		dataStream.Add ("'" + GameManager.Encrypt(spaceDBID.ToString()) + "'");
		// The row is chosen by the unencrypted databaseID in the id column.
		GetInstance<SQLTableManager>.Instance().upDataAllInfo("entity_Account", readXML.EntitysProperityList["Account"][true], dataStream, "id", "'" + databaseID.ToString() + "'");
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
				KBEngine.Event.fireOut("Account_valueChange_id", new object[]{oldval});
			}
		}
	}

	[SerializeField]
	private int _avatarDBID;
	public int avatarDBID
	{
		get
		{
			return _avatarDBID;
		}
				
		set
		{ 
			int oldval = _avatarDBID;
			if (_avatarDBID != value)
			{
				_avatarDBID = value;
				KBEngine.Event.fireOut("Account_valueChange_avatarDBID", new object[]{oldval});
			}
		}
	}

	[SerializeField]
	private int _spaceDBID;
	public int spaceDBID
	{
		get
		{
			return _spaceDBID;
		}
				
		set
		{ 
			int oldval = _spaceDBID;
			if (_spaceDBID != value)
			{
				_spaceDBID = value;
				KBEngine.Event.fireOut("Account_valueChange_spaceDBID", new object[]{oldval});
			}
		}
	}

}
