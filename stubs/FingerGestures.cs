// Stand-in for the FingerGestures input plugin: the finger events the game receives and the
// detector components that raise them. Each detector reads Input every frame (touches; the mouse
// as finger 0 when there are none) and sends its message ("OnFingerDown", "OnFingerUp") with the
// event to its own GameObject. Selection is the object hit by a ray from Camera.main through the
// finger's position. FingerHoverEvent is only the type of HelpManager's (empty) OnFingerHover;
// no scene has a hover detector.
using System.Collections.Generic;
using UnityEngine;

public class FingerGestures
{
    public class Finger
    {
        public Vector2 Position { get; internal set; }
    }
}

public class FingerEvent
{
    public FingerGestures.Finger Finger { get; internal set; }
    public GameObject Selection { get; internal set; }
}

public class FingerDownEvent : FingerEvent
{
}

public class FingerUpEvent : FingerEvent
{
}

public class FingerHoverEvent : FingerEvent
{
}

public abstract class FingerEventDetector : MonoBehaviour
{
    private readonly Dictionary<int, FingerGestures.Finger> down = new Dictionary<int, FingerGestures.Finger>();

    private void Update()
    {
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                if (touch.phase == TouchPhase.Began)
                {
                    Press(touch.fingerId, touch.position);
                }
                else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    Release(touch.fingerId, touch.position);
                }
            }
        }
        else if (Input.GetMouseButtonDown(0))
        {
            Press(0, Input.mousePosition);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            Release(0, Input.mousePosition);
        }
    }

    private void Press(int id, Vector2 position)
    {
        if (down.ContainsKey(id))
        {
            return;
        }
        FingerGestures.Finger finger = new FingerGestures.Finger();
        finger.Position = position;
        down[id] = finger;
        OnFingerPressed(finger);
    }

    private void Release(int id, Vector2 position)
    {
        FingerGestures.Finger finger;
        if (down.TryGetValue(id, out finger))
        {
            down.Remove(id);
            finger.Position = position;
            OnFingerReleased(finger);
        }
    }

    protected virtual void OnFingerPressed(FingerGestures.Finger finger) { }
    protected virtual void OnFingerReleased(FingerGestures.Finger finger) { }

    protected static GameObject PickObject(Vector2 position)
    {
        Camera cam = Camera.main;
        if (cam == null)
        {
            return null;
        }
        RaycastHit hit;
        if (Physics.Raycast(cam.ScreenPointToRay(position), out hit))
        {
            return hit.collider.gameObject;
        }
        return null;
    }

    protected void Send(string message, FingerEvent e, FingerGestures.Finger finger)
    {
        e.Finger = finger;
        e.Selection = PickObject(finger.Position);
        gameObject.SendMessage(message, e, SendMessageOptions.DontRequireReceiver);
    }
}

public class FingerDownDetector : FingerEventDetector
{
    protected override void OnFingerPressed(FingerGestures.Finger finger)
    {
        Send("OnFingerDown", new FingerDownEvent(), finger);
    }
}

public class FingerUpDetector : FingerEventDetector
{
    protected override void OnFingerReleased(FingerGestures.Finger finger)
    {
        Send("OnFingerUp", new FingerUpEvent(), finger);
    }
}
