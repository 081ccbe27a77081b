/*
 * Entity that saves its row to the entity_Space table and raises an event carrying the old id
 * whenever id changes.
 */
using KBEngine;
using UnityEngine; 
using System.Collections.Generic;

public class SpaceBase : Entity
{	
	public void save_all() {
		List<string> dataStream = new List<string>();
		// The stored value is the encrypted databaseID in quotes, while the key to match is the
		// plain databaseID in quotes.
		dataStream.Add ("'" + GameManager.Encrypt(databaseID.ToString()) + "'");
		GetInstance<SQLTableManager>.Instance().upDataAllInfo("entity_Space", readXML.EntitysProperityList["Space"][true], dataStream, "id", "'" + databaseID.ToString() + "'");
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
				KBEngine.Event.fireOut("Space_valueChange_id", new object[]{oldval});
			}
		}
	}

}
