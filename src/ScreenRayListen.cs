/*
 * Each frame, on a new mouse press or first touch, logs whether that pointer is over a UI element.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ScreenRayListen : MonoBehaviour {
   // 鼠标射线

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {


        // && binds before ||, so this means a mouse press, or a touch in its Began phase.
        if (Input.GetMouseButtonDown(0) || Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
          // The id -1 stands for the mouse; touches use the first finger's id.
          int pointerId = Input.touchCount > 0 ? Input.GetTouch(0).fingerId : -1;
          if (EventSystem.current.IsPointerOverGameObject(pointerId))
            {
                Debug.Log("当前触摸在UI上");
            }
            else
            {
                Debug.Log("当前没有触摸在UI上");
            }
        }
	}
}
