using UnityEngine;

public class UIKeepInScreen : MonoBehaviour
{
void Update()
{
	RectTransform cur = GetComponent<RectTransform>();
	Rect rect = cur.rect;

	// Corners' position in world coordinates
	Vector2 minworld = transform.TransformPoint(rect.min);
	Vector2 maxworld = transform.TransformPoint(rect.max);

	// Real size in world coordinates
	Vector2 size = maxworld - minworld;

	// Bound corners' world coordinates to screen
	maxworld = new Vector2(Screen.width, Screen.height) - size;
	float tarMinX = Mathf.Clamp(minworld.x, 0, maxworld.x);
	float tarMinY = Mathf.Clamp(minworld.y, 0, maxworld.y);

	// Correct object position
	Vector2 correctOffset = (Vector2)transform.position - minworld;

	transform.position = new Vector2(tarMinX, tarMinY) + correctOffset;
}
}
