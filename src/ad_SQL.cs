/*
 * Creates one SQLiteTT on a new GameObject named "SQL" the first time GetInstance is called, and
 * returns that same component on every later call.
 */
using UnityEngine;
using SQLiter;


public class ad_SQL : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	public static SQLiteTT instance = null;
	
	public static SQLiteTT  GetInstance()
	{
		if(instance == null)
		{
			GameObject obj = new GameObject();
			obj.name = "SQL";
			instance = obj.AddComponent(typeof(SQLiteTT)) as SQLiteTT;
		} 
		return instance; 
		
	}

}
