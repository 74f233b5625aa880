/*
 * When the Vuforia target on this object is found, ensures that a model loaded from Resources is
 * attached under it. It then asks the scene's canvas to check this object's name as an answer. The
 * TrackingFound subscription is added in Awake and removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class RiddleTrackingHandler : MonoBehaviour {
	public bool needsRecreation;
	public string modelPrefabName;
	public bool useGameObjectNameAsPrefab = true;

	private GameObject model;
	private Canvas canvas;

	private void Awake() {
		this.gameObject.GetComponent<Vuforia.DefaultTrackableEventHandler>().TrackingFound += ThisTargetHasBeenFound;
	}

	private void OnDestroy() {
		this.gameObject.GetComponent<Vuforia.DefaultTrackableEventHandler>().TrackingFound -= ThisTargetHasBeenFound;
	}

	private void ThisTargetHasBeenFound() {
		Debug.Log ((model != null).ToString() + this.needsRecreation + "clfff");
		// With needsRecreation set, each detection destroys the previous model and spawns a fresh
		// instance.
		if (this.model != null && this.needsRecreation) {
			Destroy(model);
			this.model = null;
		}
		if (this.model == null) {
			string name = this.useGameObjectNameAsPrefab ? this.gameObject.name : this.modelPrefabName;
			Debug.Log (name + "clfff");
			GameObject prefab = Resources.Load<GameObject>(name);
			if (prefab) {
				this.model = Instantiate(prefab) as GameObject;
				model.transform.SetParent(this.transform, false);
				ModelControl control = model.GetComponentInChildren<ModelControl>();
				if (control) {
					control.noPlaySoundOnStart = true;
				}
			}
		}
		if (this.canvas == null) {
			this.canvas = FindObjectOfType<Canvas>();
			if (this.canvas == null) {
				Debug.LogError("Failed to find the canvas!");
			}
		}
		// SendMessage reaches a CheckAnswer method on the canvas object's components, such as
		// RiddlesLevel.CheckAnswer.
		this.canvas.SendMessage("CheckAnswer", this.gameObject.name);
	}

}
