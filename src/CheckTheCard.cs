/*
 * Reacts to a card target being found or lost. When the static ImageTargetWork flag is set, a
 * found event tells the Canvas whether this card matches FindCardsControl.presentCardName, then
 * spawns the Resources prefab named TheCreatModel under the target. Losing tracking destroys that
 * copy.
 */
using UnityEngine;

public class CheckTheCard : MonoBehaviour {
	public static bool ImageTargetWork;
	public string TheCreatModel;
	public static bool sendAMessage = true;
	/// <summary>
	/// Requires a DefaultTrackableEventHandler on the same object, whose found and lost events
	/// drive the two handlers below.
	/// </summary>
	void Awake()
	{
		gameObject.GetComponent<Vuforia.DefaultTrackableEventHandler> ().TrackingFound += IdentifyObject;
		gameObject.GetComponent<Vuforia.DefaultTrackableEventHandler> ().TrackingLost += DisIdentifyObject;
	}

	private GameObject cloneObject;

	void IdentifyObject()
	{
		print ("IdentifyObjectActionCLF!!!");
		// With ImageTargetWork false nothing happens at all, not even the prefab spawn;
		// sendAMessage only gates the Canvas messages.
		if(ImageTargetWork) {	if(sendAMessage){
				if (FindCardsControl.presentCardName == TheCreatModel) {
					GameObject CanvasObj = GameObject.Find ("Canvas");
					if (CanvasObj != null) {
						CanvasObj.SendMessage ("YesThisCard2", SendMessageOptions.DontRequireReceiver);
					}
				} else {
					GameObject CanvasObj = GameObject.Find ("Canvas");
					if (CanvasObj != null) {
						CanvasObj.SendMessage ("NotThisCard", SendMessageOptions.DontRequireReceiver);
					}
				}
			}

		Object prefab = Resources.Load(TheCreatModel);
		cloneObject = prefab != null ? Instantiate(prefab)as GameObject : null;//抓取同名预制体并复制
		if(cloneObject != null){
			cloneObject.transform.parent = gameObject.transform;//给予其父对象
			cloneObject.transform.localPosition = Vector3.zero;//设定在父对象内的位置
			cloneObject.transform.localScale = Vector3.one;//localScale
			cloneObject.transform.localEulerAngles = Vector3.zero;//设定在父对象内的方向

				ModelControl model = cloneObject.GetComponentInChildren<ModelControl>();
				if (model != null)
				{
					// The spawned model starts silent and with its environment hidden.
					model.noPlaySoundOnStart = true;
					model.SetEnvironmentVisible(false);
				}
				else {
					Debug.LogError("找不到组件ModelControl");
				}

		}else{
			Debug.LogError("找不到预制体" + TheCreatModel);
		}
			}

	}

	
	void DisIdentifyObject()
	{
		Destroy (cloneObject);
	}
}
