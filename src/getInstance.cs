/*
 * Lazily creates one GameObject per type T, named after T and kept across scene loads, adds T to
 * it, and returns that cached instance on every later call.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

// 该类为单例
public class  GetInstance<T> where T : class ,new ()
{
	// 静态成员
	private static T _instance;

	// 获取实例
	public static T Instance()
	{
			// 判断为空
			if (_instance==null)
			{
				GameObject o = new GameObject();

				o.name=typeof(T).Name;
				UnityEngine.Object.DontDestroyOnLoad(o);
				_instance = o.AddComponent(typeof(T)) as T;
		
			}
		return _instance;
	}
}
