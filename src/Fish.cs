/*
 * Circles the object around its parent's origin at a fixed height, turning it to follow the path,
 * and sends a show or hide event when enabled or disabled.
 */
using UnityEngine;

public class Fish : MonoBehaviour
{
	private void Awake()
	{
		this.trans = base.transform;
	}

	private void OnEnable()
	{
		EventManager.SendEvent(CustomEventType.OnShowPaoPao, new object[] { true });
	}

	private void OnDisable()
	{
		EventManager.SendEvent(CustomEventType.OnShowPaoPao, new object[] { false });
	}

	private void Update()
	{
		if (Fish.canFishWander)
		{
			this.radian += this.speed * Time.deltaTime;
			Vector3 localPosition = new Vector3(Mathf.Cos(this.radian) * this.radius, this.height, Mathf.Sin(this.radian) * this.radius);
			this.trans.localPosition = localPosition;
			// Yaw is the offset minus radian in degrees; at radian π/2 it is -100 - 90 = -190.
			this.trans.localEulerAngles = new Vector3(0f, this.angleOffset - this.radian * 180f / Mathf.PI, 0f);
		}
	}

	/// <summary>
	/// Static, so clearing it freezes every instance at once.
	/// </summary>
	internal static bool canFishWander = true;
	public float speed = 0.3f;

	public float radius = 0.5f;

	public float height;

	public float angleOffset = -100f;

	private float radian;

	private Transform trans;
}
