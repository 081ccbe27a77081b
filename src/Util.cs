using System.Reflection;
using LitJson;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using System;
using UnityEngine.EventSystems;

///工具
public static partial class Util
{

	//检测射线粗是否检测到UI第一层;


	private static EventSystem es;
	private static Transform canvas;
	/// <summary>
	/// True when the pointer is over any graphic hit by the Canvas raycaster. The EventSystem and
	/// Canvas are found by name once and then cached.
	/// </summary>
	public static bool CheckGuiRaycastObjects()
	{
		if (es == null)
		{
			es = GameObject.Find("EventSystem").GetComponent<EventSystem>();
		}
		if (canvas == null)
		{
			canvas = GameObject.Find("Canvas").transform;
		}
		PointerEventData eventData = new PointerEventData(es);
		eventData.pressPosition = Input.mousePosition;
		eventData.position = Input.mousePosition;

		List<RaycastResult> list = new List<RaycastResult>();
		canvas.GetComponent<GraphicRaycaster>().Raycast(eventData, list);
		return list.Count > 0;
	}

	//得到int类型数据
	public static int GetIntValue(string old)
	{
		return int.Parse(old);
	}
	//得到float类型数据
	public static float GetFloatValue(string old)
	{
		return float.Parse(old);
	}


	//得到Vector3类型数据
	public static Vector3 GetVector3Value(string old)
	{
		Vector3 re = new Vector3();
		// Expects at least three comma-separated numbers, as in "1,2,3". Fewer parts throw and
		// extra parts are ignored.
		string[] vec3 = old.Split(',');
		re.x = GetFloatValue(vec3[0]);
		re.y = GetFloatValue(vec3[1]);
		re.z = GetFloatValue(vec3[2]);
		return re;
	}
	//vector3转化成字符串
	public static string Vector3ToString(Vector3 old)
	{
		// "R" writes each float in full, so reading it back gives the same numbers.
		string str = old.ToString("R");
		// Strips the surrounding parentheses, e.g. "(1.0, 2.0, 3.0)" becomes "1.0, 2.0, 3.0",
		// which GetVector3Value can read back.
		str = str.Substring(1, str.Length - 2);
		return str;
	}

	//通过list的key得到value的字典
	public static Dictionary<string, string> GetListDictValue(List<Dictionary<string, string>> list, string key, string value)
	{
		foreach (Dictionary<string, string> di in list)
		{
			// Returns the first match or null. A dictionary lacking key throws
			// KeyNotFoundException.
			if (di[key] == value)
			{
				return di;
			}
		}
		return null;
	}

	public static void SetActive(Transform tr, bool b)
	{
		SetActive(tr.gameObject, b);
	}

	public static void SetActive(GameObject tr, bool b)
	{
		if (tr.activeSelf != b)
		{
			tr.SetActive(b);
		}
	}
	//得到世界坐标对应点击的坐标
	public static Vector3 GetWorldPoint(Transform WorldTr)
	{
		// Keeps the object's screen depth, so the mouse maps onto the plane through the object
		// that faces the camera.
		Vector3 screenPos = Camera.main.WorldToScreenPoint(WorldTr.position);
		return Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPos.z));
	}

	//得到就坐标对应点击的坐标
	public static Vector3 GetScreenPoint(Transform WorldTr, Camera camera = null)
	{
		if (camera == null)
		{
			camera = Camera.main;
		}
		// Passes the object's world z as the screen depth, unlike GetWorldPoint, which uses its
		// distance from the camera.
		return camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, WorldTr.position.z));
	}
	

	/// <summary>
	/// 世界坐标转换为指定Canvas下的UI坐标，将根据 Canvas数据观察所有UI
	/// </summary>
	/// <param name="obj3D">3D对象</param>
	/// <param name="_canvas">UI所在的Canvas</param>
	/// <returns>返回一个本地化的UI坐标，非屏幕坐标</returns>
	public static Vector2 Get3DToUIPOs(GameObject obj3D, Canvas _canvas)
	{
		Vector2 _result;
		// The result is local to the canvas rect. For an overlay canvas, worldCamera is null,
		// which is what this call expects there.
		RectTransformUtility.ScreenPointToLocalPointInRectangle(
			_canvas.transform as RectTransform,
			Camera.main.WorldToScreenPoint(obj3D.transform.position),
			_canvas.worldCamera, out _result);
		return _result;
	}

	#region 加载

	public static GameObject Load(string path, Transform parent = null)
	{
		GameObject ob = Resources.Load(path) as GameObject;
		ob = UnityEngine.GameObject.Instantiate(ob);
		if (parent != null)
		{
			// With worldPositionStays false, the instance keeps its prefab local transform under
			// parent.
			ob.transform.SetParent(parent, false);
		}
		ob.gameObject.SetActive(true);
		return ob;
	}
	
	//加载UISprite
	public static Sprite loadUISprite(string path)
	{
		return Resources.Load(path, typeof(Sprite)) as Sprite;


	}
	#endregion

	/// <summary>
	/// Value types come back as the same boxed value. Only public fields and public settable
	/// properties are copied, and property failures are silently skipped; a list or dictionary
	/// also gets its entries. The type needs a parameterless constructor. Each object of the
	/// graph is copied once, so a back reference points at its copy.
	/// </summary>
	public static object CopyOjbect(object obj, ConditionalWeakTable<object, object> copies = null)
	{//克隆
		if (obj == null)//判断是否为空，为空直接返回null
			return null;

		object targetDeepCopyObj;
		Type targetType = obj.GetType();
		//如果是值类型的话  直接返回
		if (targetType.IsValueType == true)
		{
			targetDeepCopyObj = obj;
		}
		//如果是引用类型的话 
		else
		{
			if (copies == null)
				copies = new ConditionalWeakTable<object, object>();
			if (copies.TryGetValue(obj, out targetDeepCopyObj))
				return targetDeepCopyObj;
			targetDeepCopyObj = System.Activator.CreateInstance(targetType);//创建一个缺省的对象
			copies.Add(obj, targetDeepCopyObj);

			MemberInfo[] memberCollection = obj.GetType().GetMembers();//得到所有成员的信息
			foreach (MemberInfo member in memberCollection)//遍历所有的成员信息
			{
				//如果是成员变量的话 (a const is not the object's and can't be set)
				if (member.MemberType == MemberTypes.Field && !((FieldInfo)member).IsLiteral)
				{
					var field = member as FieldInfo;
					var fieldValue = field.GetValue(obj);

					if (fieldValue is ICloneable)
					{
						field.SetValue(targetDeepCopyObj, ((ICloneable)fieldValue).Clone());
					}
					else
					{
						field.SetValue(targetDeepCopyObj, CopyOjbect(fieldValue, copies));
					}
				}
				//如果是属性的话
				else if (member.MemberType == MemberTypes.Property)
				{
					var myProperty = member as PropertyInfo;
					MethodInfo info = myProperty.GetSetMethod(false);
					if (info != null)
					{
						try
						{
							var propertyValue = myProperty.GetValue(obj, null);
							if (propertyValue is ICloneable)
							{
								myProperty.SetValue(targetDeepCopyObj, ((ICloneable)propertyValue).Clone(), null);
							}
							else
							{
								myProperty.SetValue(targetDeepCopyObj, CopyOjbect(propertyValue, copies), null);
							}
						}
						catch (Exception)
						{
						}
					}
				}
			}
			// The entries, which an indexer property can't hand on.
			if (obj is IList list)
			{
				foreach (object item in list)
					((IList)targetDeepCopyObj).Add(item is ICloneable ? ((ICloneable)item).Clone() : CopyOjbect(item, copies));
			}
			else if (obj is IDictionary dictionary)
			{
				foreach (DictionaryEntry entry in dictionary)
					((IDictionary)targetDeepCopyObj).Add(entry.Key, entry.Value is ICloneable ? ((ICloneable)entry.Value).Clone() : CopyOjbect(entry.Value, copies));
			}
		}
		return targetDeepCopyObj;
	}
	
	
	/// <summary>
	/// 强制animator切换状态
	/// </summary>
	/// <param name="animator"></param>
	/// <param name="name"></param>
	public static void ForceSetTrigger(this Animator animator,string name)
	{
		audioManager.GetInstance().StopSoundEffect();
		// Update(0) applies pending changes without advancing time, so the next-state query below
		// sees the current transition.
		animator.Update(0);//刷新状态（立即生效）
		// A hash of 0 means no transition is running. Otherwise the target state is jumped to
		// first, so the trigger is not consumed by that transition.
		if(animator.GetNextAnimatorStateInfo(0).fullPathHash == 0)
			animator.SetTrigger(name);
		else
		{
			animator.Play(animator.GetNextAnimatorStateInfo(0).fullPathHash, 0);
			animator.Update(0);
			animator.SetTrigger(name);
		}
	}
}
