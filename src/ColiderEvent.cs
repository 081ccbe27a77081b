/// <summary>
/// Colider event. 通用事件，基于Colider/Colider2D,可moba事件、屏幕、3D事件
/// </summary>
using UnityEngine;
public class ColiderEvent : MonoBehaviour
{
	public delegate void VoidDelegate(Transform tr);
	public delegate void callBC(Transform tr);
	/// <summary>
	/// Each handler is invoked with this component's own transform.
	/// </summary>
	public VoidDelegate onClick, onEndDrag, onDrag, onPress, onBeginDrag;
	
	/// <summary>
	/// A click counts only if released within this many seconds of the press; curClickTime is reset
	/// on press and grows in Update.
	/// </summary>
	private float clickTime = 0.3f;
	private float curClickTime;
	public Transform parent;

	private bool canClick, isPres,isDrage,isBeginDrag;

	/// <summary>
	/// 添加事件
	/// </summary>
	/// <returns>The get.</returns>
	/// <param name="tr">Tr.</param>
	public static ColiderEvent Get (Transform tr)
	{
		ColiderEvent coliderEvent = tr.GetComponent<ColiderEvent> ();
		if (coliderEvent == null) {
			coliderEvent = tr.gameObject.AddComponent<ColiderEvent> ();
		}
		return coliderEvent;
	}

	/// <summary>
	/// 添加事件
	/// </summary>
	/// <param name="tr">Tr.</param>
	/// <param name="bc">Bc.</param>
	/// <param name="nType">N type.</param>
	public static void AddOnEvent (Transform tr, callBC bc, string nType = "onClick")
	{
		// Without one of these three components nothing is registered. Each case replaces any
		// handler already set rather than adding to it, and an unknown nType registers nothing.
		if (tr.GetComponent<BoxCollider> () == null && tr.GetComponent<BoxCollider2D> () == null && tr.GetComponent<CharacterController> () == null) {
			print ("请添加BoxCollider 或 BoxCollider2D");
			return;
		}
		switch (nType) {
		    case "onClick": {
				    ColiderEvent.Get (tr).onClick = (o) => {
					    bc (tr);
				    };
			    
				}
				break;
			
				
			case "onEndDrag": {

					ColiderEvent.Get (tr).onEndDrag = (o) => {
						bc (tr);
					};
			    
				}
				break;
			case "onDrag": {
					ColiderEvent.Get (tr).onDrag = (o) => {
						bc (tr);
					};
			    
				}
				break;
			case "onPress": {
					ColiderEvent.Get (tr).onPress = (o) => {
						bc (tr);
					};
				}
				break;
			case "onBeginDrag": {
					ColiderEvent.Get (tr).onBeginDrag = (o) => {
						bc (tr);
					};	
				}
				break;
			
		}
	}
	void OnMouseUp ()
	{
		if (GameManager.isUIShow) { return; } //判断ui是否显示，ui显示后关闭其他的按钮事件


		if (canClick) {
			// Exact equality, so any pointer movement between press and release cancels the click.
			if (oldPos == Input.mousePosition) {
				if (curClickTime <= clickTime) {
				
					if (onClick != null)
						onClick (transform);
				}
		
			}
		
			canClick = false;
			isPres = false;
			isBeginDrag = false;
		}
	}
	void OnMouseEnter ()
	{
		// Re-entering while still pressed re-enables the click that OnMouseExit cleared.
		if (isPres)
			canClick = true;
	}
	void OnMouseDown ()
	{
		curClickTime = 0;
		canClick = true;
		isPres = true;
		oldPos = Input.mousePosition;
	}

	Vector3 oldPos;

	void Update ()
	{
		// While UI is shown the timer also stops, so time spent under UI does not count toward
		// clickTime.
		if (GameManager.isUIShow) { return; }/////判断ui是否显示，ui显示后关闭其他的事件

		curClickTime += Time.deltaTime;
		// Each frame while pressed: if the pointer is still at the press position, onPress fires;
		// the first frame away from it fires onBeginDrag; later frames away fire onDrag.
		if (isPres) {
			if (oldPos == Input.mousePosition) {
			
				if (onPress != null) {
					onPress (transform);
				}
				
			}else
            if (!isBeginDrag) {
				isBeginDrag = true;
				if (onBeginDrag != null) {
					onBeginDrag (transform);
				}
				
			} else {
				isDrage = true;
				if (onDrag != null) {
					onDrag (transform);
				}
			

			}
		}
		// Uses the global left-button release, and only after at least one onDrag frame, so a
		// single moved frame ends without onEndDrag.
		if (Input.GetMouseButtonUp (0) && isDrage) {

			if (onEndDrag != null) {
				onEndDrag (transform);
			}
			
			isDrage = false;
			isPres = false;
			isBeginDrag = false;
		}
	}
	void OnMouseExit ()
	{
		// Leaving the collider stops a release outside it from counting as a click.
		canClick = false;
	}
	
}
