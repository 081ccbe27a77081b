using UnityEngine;

/// <summary>
/// Stain removed with one tap; it reports to the parent manager like dragged litter.
/// </summary>
public class 擦去脏东西 : baseLaJi {
    // Use this for initialization
    private void Awake() {
       ColiderEvent.AddOnEvent(transform, Click,"onClick");
    }
    void Click(Transform tr) {
        gameObject.SetActive(false);
        transform.parent.SendMessage("AddExp");
    }
    // Update is called once per frame
    void Update () {
      
	}
}
