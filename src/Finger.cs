/*
 * Hides the system cursor and moves this object to the mouse on every GUI event. fingerObj shows
 * while LeftShift is held, or while it is not held when inverseShow is set, and RightShift shows
 * the cursor.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Finger : MonoBehaviour, IMoveHandler
{
	public GameObject fingerObj;
	public bool inverseShow;

	// Use this for initialization
	void Start () {
		Cursor.visible = false;
	}

	void OnGUI () {
		transform.position = Input.mousePosition;
		if (inverseShow) {
			fingerObj.SetActive(!Input.GetKey(KeyCode.LeftShift));
		} else {
			fingerObj.SetActive(Input.GetKey(KeyCode.LeftShift));
		}
		Cursor.visible = Input.GetKey(KeyCode.RightShift);
	}

	public void OnMove(AxisEventData eventData)
	{
	}
}
