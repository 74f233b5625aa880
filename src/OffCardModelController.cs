/*
 * Shows a model away from its AR card and lets touch input rotate, drag and zoom it. The model
 * hangs under two generated transforms below this object. translationRoot holds position and zoom
 * depth, verticalRotationRoot holds pitch, and the model itself holds yaw. When the default camera
 * is off, pitch is mirrored, roll is set to 180, the height is raised by kFlippedOffsetY and
 * horizontal drags are reversed. The static Fish.canFishWander flag is cleared while a model is
 * shown and set again when it is hidden or this object is destroyed.
 */
using UnityEngine;
using Fancy;

public class OffCardModelController : MonoBehaviour
{
	/// <summary>
	/// Pitch limits in degrees for the normal mode. The flipped mode uses their negatives, -30 to
	/// 70.
	/// </summary>
	const float kMinVerticalAngle = -70.0f;
	const float kMaxVerticalAngle = 30.0f;
	
	const float kFlippedOffsetY = 0.5f;
	const float _defaultZ = 1.5f;
	
	/// <summary>
	/// Allowed range for translationRoot's local z, which pinches change.
	/// </summary>
	const float kMinZoomZValue = 0.8f;
	const float kMaxZoomZValue = 3f;
	
	public Camera vCamera;
	
	public bool inputEnabled = true;
	
	private MainPlayInputHandler inputHandler;
	
	private DeviceAdapter deviceAdapter = new DeviceAdapter();
	
	private bool _horizontalRotationFlipped;
	private bool _verticalRotationFlipped;
	
	private Transform _translationRoot;
	private Transform _verticalRotationRoot;
	private Transform _offCardModel;
	
	private ModelControl _modelControl;
	
	void Start()
	{
		inputHandler = GetComponent<MainPlayInputHandler>();
	}
	
	void OnDestroy()
	{
		Fish.canFishWander = true;
	}
	
	/// <summary>
	/// Created on first access as an unnamed child of this object.
	/// </summary>
	Transform translationRoot
	{
		get
		{
			if (_translationRoot == null)
			{
				GameObject go = new GameObject();
				go.transform.SetParent(gameObject.transform, false);
				_translationRoot = go.transform;
			}
			return _translationRoot;
		}
	}
	
	Transform verticalRotationRoot
	{
		get
		{
			if (_verticalRotationRoot == null)
			{
				GameObject go = new GameObject();
				go.transform.SetParent(translationRoot.transform, false);
				_verticalRotationRoot = go.transform;
			}
			return _verticalRotationRoot;
		}
	}
	
	/// <summary>
	/// _offCardModel must already be set. Start pose: 0.3 down, 1.5 ahead, pitch -15 and yaw 45;
	/// in flipped mode, as SetUsingDefaultCamera leaves it: 0.5 higher, pitch 15 and roll 180.
	/// </summary>
	void ResetTransform()
	{
		Transform trans;
		
		trans = translationRoot;
		trans.localPosition = new Vector3(0, _verticalRotationFlipped ? -0.3f + kFlippedOffsetY : -0.3f, _defaultZ);
		trans.localRotation = Quaternion.identity;
		trans.localScale = Vector3.one;
		
		trans = verticalRotationRoot;
		trans.localPosition = Vector3.zero;
		trans.localEulerAngles = _verticalRotationFlipped ? new Vector3(15, 0, 180) : new Vector3(-15, 0, 0);
		trans.localScale = Vector3.one;
		
		_offCardModel.localEulerAngles = new Vector3(0, 45, 0);
	}
	
	/// <summary>
	/// Updates the flags every time, but changes the current pose only when a model exists and the
	/// mode really changes. For example, a pitch of -15 at height -0.3 becomes a pitch of 15 with
	/// roll 180 at height 0.2. Without a model, ResetTransform applies the flags later.
	/// </summary>
	public void SetUsingDefaultCamera(bool usingDefaultCamera)
	{
		_horizontalRotationFlipped = !usingDefaultCamera;
		
		bool wasUsingDefaultCamera = !_verticalRotationFlipped;
		
		_verticalRotationFlipped = !usingDefaultCamera;
		
		if (_offCardModel != null &&
			wasUsingDefaultCamera != usingDefaultCamera)
		{
			Vector3 eulerAngles = verticalRotationRoot.localEulerAngles;
			eulerAngles.x = -eulerAngles.x;
			eulerAngles.z = usingDefaultCamera ? 0 : 180;
			verticalRotationRoot.localEulerAngles = eulerAngles;
			
			Vector3 translation = translationRoot.localPosition;			
			if (usingDefaultCamera)
			{
				translation.y -= kFlippedOffsetY;
			}
			else
			{
				translation.y += kFlippedOffsetY;
			}			
			translationRoot.localPosition = translation;
		}
	}
	
	public void SingleTapDidTrigger(TouchHandler handler)
	{
		if (inputEnabled)
		{
			TapHandler tapHandler = inputHandler.tap;
			if (handler == tapHandler)
			{
				// A hit on an object with ModelControl starts its tap animation. A miss of every
				// collider asks CameraAutofocus to focus instead.
				Ray ray = vCamera.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hitInfo;
				if (Physics.Raycast(ray, out hitInfo) && hitInfo.collider.gameObject)
				{
					ModelControl mc =  hitInfo.collider.gameObject.GetComponent<ModelControl>();
					if (mc)
					{
						mc.PlayClickAnimation();
					}
				}
				else
				{
					GetComponent<CameraAutofocus>().TriggerCameraFocus();
				}
			}
		}
	}
	
	public void PanDidTrigger(TouchHandler handler)
	{
		if (inputEnabled)
		{
			PanHandler panHandler = inputHandler.pan;
			if (handler == panHandler)
			{
				// With one finger, a horizontal drag changes the model's yaw and a vertical drag
				// changes the root's pitch.
				if (panHandler.touchCount == 1)
				{
					Vector2 touchDeltaPosition = panHandler.deltaPosition;
					
					Vector3 eulerAngles = _offCardModel.localEulerAngles;
					if (_horizontalRotationFlipped)
					{
						eulerAngles.y += touchDeltaPosition.x * deviceAdapter.touchRotateSpeed;
					} 
					else 
					{
						eulerAngles.y -= touchDeltaPosition.x * deviceAdapter.touchRotateSpeed;
					}
					// Keeps yaw inside the 0 to 360 range.
					eulerAngles.y = RestrictAngleRange(eulerAngles.y );
					_offCardModel.localEulerAngles = eulerAngles;					
					
					eulerAngles = verticalRotationRoot.localEulerAngles;
					if (_verticalRotationFlipped)
					{
						eulerAngles.x -= touchDeltaPosition.y * deviceAdapter.touchRotateSpeed;
						// localEulerAngles returns x from 0 to 360, so 350 is turned into -10
						// before clamping. Without this step, 350 would clamp to the 30 limit.
						if (eulerAngles.x > 180.0f)
						{
							eulerAngles.x -= 360.0f;
						}
						eulerAngles.x = Mathf.Clamp(eulerAngles.x, -kMaxVerticalAngle, -kMinVerticalAngle);
					}
					else
					{
						eulerAngles.x += touchDeltaPosition.y * deviceAdapter.touchRotateSpeed;
						if (eulerAngles.x > 180.0f)
						{
							eulerAngles.x -= 360.0f;
						}	
						eulerAngles.x = Mathf.Clamp(eulerAngles.x, kMinVerticalAngle, kMaxVerticalAngle);
					}
					verticalRotationRoot.localEulerAngles = eulerAngles;
				}
				else if (panHandler.touchCount == 2)
				{
					// With two fingers, the last and current touch points are projected to the
					// root's depth on screen, and the root moves by their world difference.
					// Afterwards the local z is restored so that the drag never changes the zoom
					// depth.
					float originalZ = translationRoot.localPosition.z;
					Vector3 rootPosition =translationRoot.position;
					Vector3 screen = vCamera.WorldToScreenPoint(rootPosition);
					Vector2 lastPosition = panHandler.lastPosition;
					Vector2 currentPosition = panHandler.currentPosition;
					Vector3 lastWorld = vCamera.ScreenToWorldPoint(new Vector3(lastPosition.x,lastPosition.y,screen.z));
					Vector3 currentWorld = vCamera.ScreenToWorldPoint(new Vector3(currentPosition.x,currentPosition.y,screen.z));
					Vector3 delta = currentWorld - lastWorld;
					rootPosition+=delta;
					translationRoot.position = rootPosition;
					Vector3 translation = translationRoot.localPosition;
					translation.z=originalZ;
					translationRoot.localPosition = translation;
				}
			}
		}
	}

	public void PinchDidTrigger(TouchHandler handler)
	{
		if (inputEnabled)
		{
			PinchHandler pinchHandler = inputHandler.pinch;
			if (pinchHandler == handler)
			{
				Vector3 translation = translationRoot.localPosition;
				// Example: a pinch delta of 100 times the device's zoom speed is added to z and
				// then clamped between 0.8 and 3.
				translation.z += pinchHandler.deltaTouchDistance * deviceAdapter.touchZoomSpeed;
				translation.z = Mathf.Clamp(translation.z , kMinZoomZValue,kMaxZoomZValue);
				translationRoot.localPosition = translation;
			}
		}
	}
	float RestrictAngleRange(float angle)
	{
		// Loops run until the angle falls inside the range, for example -30 becomes 330 and 725
		// becomes 5.
		while (angle < 0)
		{
			angle += 360.0f;
		}
		while (angle >= 360.0f)
		{
			angle -= 360.0f;
		}
		return angle;
	}
	
	/// <summary>
	/// Only a target that has a DynamicLoadingARTrackableEventHandler with a prefab produces a
	/// model. An earlier model is logged and destroyed first.
	/// </summary>
	public void ShowOffCardModelForTarget(GameObject target)
	{
		if (target == null)
		{
			return;
		}
		
		if (_offCardModel != null)
		{
			Debug.LogError ("Create the focus model more than once!");
			Destroy(_offCardModel.gameObject);
		}
		
		_offCardModel = null;
		_modelControl = null;
		
		DynamicLoadingARTrackableEventHandler arHandler = target.GetComponent<DynamicLoadingARTrackableEventHandler>();
		if (arHandler)
		{
			// 动态加载
			GameObject prefab = arHandler.arPrefab;
			if (prefab)
			{
				GameObject theModel = (GameObject)GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity);
				if (theModel)
				{
					// ResetTransform needs _offCardModel to be set, so the model is assigned
					// before it runs.
					theModel.transform.SetParent(verticalRotationRoot, false);
					_offCardModel = theModel.transform;
					_modelControl = theModel.GetComponentInChildren<ModelControl>();
					if (_modelControl)
					{
						// The model's own start-up voice, its parent position and its environment
						// are switched off while it is shown away from the card.
						_modelControl.noPlaySoundOnStart = true;
						_modelControl.PutModelAtCenter();
						_modelControl.SetEnvironmentVisible(false);
					}
					
					ResetTransform();
					Fish.canFishWander = false;
				}
			}
		}
	}
	
	public void HideOffCardModel()
	{
		if (_offCardModel != null)
		{
			Destroy (_offCardModel.gameObject);
			_offCardModel = null;
			_modelControl = null;
			Fish.canFishWander = true;
		}
	}
	
	public bool IsShowingOffCardModel()
	{
		return _offCardModel != null;
	}
	
	public ModelControl GetOffCardModelControl()
	{
		return _modelControl;
	}
}
