using UnityEngine;

public class lb_drag : MonoBehaviour {
	
	private Vector3 screenPoint;
	private Vector3 offset;


	/// <summary>
	/// OnMouseDown and OnMouseDrag need a collider on this object. Input is ignored while paused.
	/// </summary>
	void OnMouseDown()
	{
		if (gameControll.instance.isPausing) {
			return;
		}
		//convert the position of text from world space to screen space. ex. 0.4,1,0 -> 520,420,-5
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

		//Detect current clicked position from world space to screem space (click position) ex. 5234,542,-5
		//and then convert it from screen space back to world space (z changed from -5 to 10) ex. 5,3,10
		//gameobject current position - the previous position, offset = distance between
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
	}

	void OnMouseDrag()
	{
		if (gameControll.instance.isPausing) {
			return;
		}
		//current screen position vector, with z coordinate of the screenPoint
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		//convert the screen position to world position and added it with offset
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		// Adding the grab offset stops the pivot jumping to the pointer. Reusing screenPoint.z
		// keeps the drag at the object's original camera depth.
		transform.position = curPosition;
	}
}
