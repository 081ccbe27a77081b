/*
 * Extension methods that run scale tweens on a transform, add stat and experience deltas to an
 * avatar, and format seconds as a clock string. The three tweens read their target scale from a
 * btnInfo on the same object and add one if it is missing, so every scale is relative to the scale
 * recorded the first time that object was animated. DoEvent reads one table row per event and uses
 * isNorAdd to choose between adding raw experience and a level-scaled amount.
 */
using DG.Tweening;
using System;
using UnityEngine;
using System.Collections;

public static partial class Util
{

	
	#region dotween 
	public static void DoBtnAnim(this Transform tr, float time = 0.15f,Action action =null) {
		// When AddComponent runs, Awake fires at once and records the current localScale, so the
		// first call fixes the base scale for all later tweens.
		btnInfo btn = tr.GetComponent<btnInfo> ();
		if (btn == null)
			btn = tr.gameObject.AddComponent<btnInfo> ();
		Vector3 scal = btn.btnScal;
		Sequence sMove = DOTween.Sequence ();
		// Five squash-and-stretch steps of `time` each, 0.75 seconds in all by default, ending
		// exactly at the base scale.
		sMove.Append (tr.DOScale(new Vector3(1*scal.x,0.8f*scal.y,1f*scal.z) ,time))
			.Append(tr.DOScale(new Vector3(0.9f*scal.x,1.23f*scal.y,0.96f*scal.z),time))
			.Append(tr.DOScale(new Vector3(1.1f*scal.x,0.93f*scal.y,1f*scal.z),time))
			.Append(tr.DOScale(new Vector3(0.96f*scal.x,1f*scal.y,1f*scal.z),time))
			.Append(tr.DOScale(new Vector3(1*scal.x,1f*scal.y,1f*scal.z),time).OnKill(()=>{
				// The action is hooked to OnKill of the last step, so it runs when that step is
				// killed, and is skipped if the transform has been destroyed.
				if (tr != null) {
					if(action!=null)
					action ();
					}

			}));

	}
	//正常弹出按钮
	public static void DoBtnNorAnim(this Transform tr, float time = 0.2f) {
		btnInfo btn = tr.GetComponent<btnInfo> ();
		if (btn == null)
			btn = tr.gameObject.AddComponent<btnInfo> ();
		Vector3 scal = btn.btnScal;
		// Starting from zero lets OutBack overshoot the base scale slightly and then settle on it.
		tr.localScale = Vector3.zero;
		Sequence sMove = DOTween.Sequence ();
		sMove.Append (tr.DOScale(new Vector3(1*scal.x,1*scal.y,1f*scal.z),time).SetEase(Ease.OutBack));
	}
	//正常弹出按钮，循环
	public static void DoBtnLoopAnim(this Transform tr, float time = 0.15f) {
		btnInfo btn = tr.GetComponent<btnInfo> ();
		if (btn == null)
			btn = tr.gameObject.AddComponent<btnInfo> ();
		Vector3 scal = btn.btnScal;
		Sequence sMove = DOTween.Sequence ();
		// The same five steps followed by a 3-second pause; SetLoops(-1) repeats it with no end,
		// and nothing here stops it.
		sMove.Append (tr.DOScale(new Vector3(1*scal.x,0.8f*scal.y,1f*scal.z) ,time))
			.Append(tr.DOScale(new Vector3(0.9f*scal.x,1.23f*scal.y,0.96f*scal.z),time))
			.Append(tr.DOScale(new Vector3(1.1f*scal.x,0.93f*scal.y,1f*scal.z),time))
			.Append(tr.DOScale(new Vector3(0.96f*scal.x,1f*scal.y,1f*scal.z),time))
			.Append(tr.DOScale(new Vector3(1*scal.x,1f*scal.y,1f*scal.z),time)).AppendInterval(3).SetLoops(-1);

	}

	#endregion

	


	
	

	public static void DoEvent(this Avatar avatar, eventname eventIndex,float Multiple = 1)
	{
		// Row layout: indexes 0 to 4 are the deltas for eat, healthy, sleep, happy and shit, and
		// index 5 is experience; each entry is unboxed as int.
		ArrayList list = readPropertityData.getInfo((int)eventIndex);
		if (list == null)
		{
			MonoBehaviour.print("没有这个事件！！！");
			return;
		}

		// The product is truncated toward zero, e.g. a delta of 5 with Multiple 1.5 adds 7.
		avatar.eat += (int)((int)list[0] * Multiple);
		avatar.healthy += (int)((int)list[1] * Multiple);
		avatar.sleep += (int)((int)list[2] * Multiple);
		avatar.happy += (int)((int)list[3] * Multiple);
		avatar.shit += (int)((int)list[4] * Multiple);

		// Experience ignores Multiple and is only added when positive.
		int pro = (int)list[5];
		if (pro > 0)
		{
			// Here pro counts as a percentage of 80% of the current level's maximum experience,
			// rounded up: pro 10 with a maximum of 333 gives 26.64, then 27.
			if (avatar.level >= 4 || !isNorAdd(eventIndex))
			{
				float exBase = pro * 0.01f * avatar.getCru_Level_MaxExpValue()*0.8f;//基础值
				MonoBehaviour.print(pro);
				MonoBehaviour.print(exBase);
				MonoBehaviour.print(avatar.getCru_Level_MaxExpValue());
				pro = (int)Math.Ceiling(exBase);
			}
			avatar.exp += pro;
			MonoBehaviour.print(pro);
		}
	}

	//以下事件需要公式
	static bool isNorAdd(eventname eventIndex)
	{
		// Events that add their raw experience value while the avatar is below level 4.
		return eventIndex == eventname.拾取物品_金币 ||  eventIndex == eventname.点击电视 ||
			eventIndex ==eventname.操作窗户  || eventIndex == eventname.点击转盘 || eventIndex == eventname.点击鱼缸 ||
			eventIndex == eventname.操作相机 || eventIndex == eventname.点台灯 || eventIndex == eventname.点击角色互动;
	}




	/// 秒转 时：分：秒
	public static string GetStringTimeBy_sjc(int lastLook)
	{
		// Example: 3725 gives h 1, m (3725-3600)/60 = 2, s 125 % 60 = 5, so "01:02:05"; hours do
		// not wrap at 24.
		int h = lastLook / 3600;
		int m = (lastLook - h * 3600) / 60;
		int s = (lastLook - h * 3600) % 60;

		return (h < 10 ? "0" + h : "" + h) + ":" + (m < 10 ? "0" + m : "" + m) + ":" + (s < 10 ? "0" + s : "" + s);
	}


	
}
