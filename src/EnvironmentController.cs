/*
 * Shows one 3D scenery at a time on whichever AR target is tracked. SceneryStore fixes the
 * rotation order, and EnvironmentController caches one instance per scenery and reparents it to
 * the found target. A lost target starts a 1.2 s grace timer. If a target is found again in time,
 * the same scenery moves to it; otherwise it is hidden, and the next find picks the preferred
 * scenery or the next one in the rotation.
 */
using UnityEngine;
using System.Collections;

public class SceneryStore
{
	private ZalveNix.Scenery[] _availableSceneries;

	public SceneryStore()
	{	
		LoadAvailableSceneries();
	}

	private void LoadAvailableSceneries()
	{
		// GetNextAvailableScenery uses this order: SpringFestival, then Forest, then Sea, then
		// back to SpringFestival.
		_availableSceneries = new ZalveNix.Scenery[]
		{
			ZalveNix.Scenery.SpringFestival,
			ZalveNix.Scenery.Forest,
			ZalveNix.Scenery.Sea
		};
	}

	public ZalveNix.Scenery[] availableSceneries
	{	
		get{
			return _availableSceneries;
		}
	}	
}

public class EnvironmentController : MonoBehaviour {

	internal static EnvironmentController instance;

	public GameObject forestPrefab;
	public GameObject seaPrefab;
	public GameObject springFestivalPrefab;

	private ZalveNix.Scenery preferredScenery = ZalveNix.Scenery.None;
	private ZalveNix.Scenery currScenery = ZalveNix.Scenery.None;

	private float prefabPosX = 0.013f;
	private float prefabPosY = 0.0f;
	private float prefabPosZ = 0.006f;

	private float maxWaitingTime = 1.2f;

	/// <summary>
	/// Indexed by the Scenery cast to int, so each shown Scenery's integer value must lie below the
	/// available count of 3.
	/// </summary>
	private GameObject[] loadedSceneries;

	/// <summary>
	/// Target the current scenery was last attached to; SetPreferredScenery reuses it to show a new
	/// scenery without a tracking event.
	/// </summary>
	private Transform lastTargetParent;
	private int nextSceneryIndex = -1;

	private bool hasCloseScanTipsPanel = false;

	private bool isWaitingForResume = false;

	SceneryStore sceneryStore;

	private void Awake()
	{
		instance = this;
		sceneryStore = new SceneryStore();

		loadedSceneries = new GameObject[sceneryStore.availableSceneries.Length];	
	}

	private void OnDestroy()
	{
		instance = null;
	}

	internal void OnTrackingFound(Transform target)
	{
		if(!hasCloseScanTipsPanel)
		{
			GameObject onlyOnceTipPanel = GameObject.Find("OnlyOncePanel");

			if(onlyOnceTipPanel){
				onlyOnceTipPanel.SetActive(false);
			}

			hasCloseScanTipsPanel = true;
		}

		// Returning here skips ClearOffCardContent and the rotation, so a brief tracking drop does
		// not move on to the next scenery.
		if(isWaitingForResume){
			KillWaitingForResumeTimer();
			UpdateCurrentScenryParentIfNeeded(target);
			return;
		}

		MainPlayController.Instance().ClearOffCardContent();

		if(IsCurrentSceneryVisible())
		{
			HideCurrentScenery();
		}

		if(preferredScenery != ZalveNix.Scenery.None)
		{
			currScenery = preferredScenery;
		}
		else
		{
			currScenery = GetNextAvailableScenery();
		}

		ShowCurrentScenery(target);
	}

	internal void OnTrackingLost(Transform target)
	{
		if(IsCurrentSceneryVisible() && !isWaitingForResume)
		{
			isWaitingForResume = true;

			// If this object is inactive, no timer starts and the flag stays set, so the next find
			// resumes the same scenery.
			if(gameObject.activeInHierarchy)
			{
				StartCoroutine(StartWaitingForResumeTimer());
			}
		}
	}

	internal void SetPreferredScenery(ZalveNix.Scenery scenery)
	{
		preferredScenery = scenery;

		// When nothing is shown, the preference only takes effect on the next find.
		if(IsCurrentSceneryVisible()){
			HideCurrentScenery();

			currScenery = preferredScenery;
			ShowCurrentScenery(lastTargetParent);					
		}
	}

	internal void ResetPreferredScenery()
	{        
		preferredScenery = ZalveNix.Scenery.None;
	}

	internal bool IsCurrentSceneryVisible()
	{
		return currScenery != ZalveNix.Scenery.None;
	}

	private void HideCurrentScenery()
	{
		if(currScenery != ZalveNix.Scenery.None)
		{
			// Hiding deactivates the instance but keeps it cached for reuse.
			GameObject scenery = loadedSceneries[(int)currScenery];
			if(scenery){
				scenery.SetActive(false);
			}
		}
	}

	private void ShowCurrentScenery(Transform target)
	{
		if(currScenery != ZalveNix.Scenery.None)
		{
			GameObject scenery = loadedSceneries[(int)currScenery];

			if(scenery == null)
			{
				switch(currScenery)
				{
				    case ZalveNix.Scenery.Forest:
					    // Placed at fixed world coordinates with a one-degree Y rotation; since it
					    // has no parent yet, SetParent with worldPositionStays false later turns
					    // these into its local offsets under the target.
					    scenery = Instantiate(forestPrefab, new Vector3(prefabPosX, prefabPosY, prefabPosZ),Quaternion.Euler(new Vector3(0, 1, 0))) as GameObject;
					    break;

				    case ZalveNix.Scenery.Sea:
					    scenery = Instantiate(seaPrefab, new Vector3(prefabPosX, prefabPosY, prefabPosZ), Quaternion.Euler(new Vector3(0, 1, 0))) as GameObject;
					    break;

				    case ZalveNix.Scenery.SpringFestival:
					    scenery = Instantiate(springFestivalPrefab, new Vector3(prefabPosX, prefabPosY, prefabPosZ), Quaternion.Euler(new Vector3(0, 1, 0))) as GameObject;                    
					    break;

				    default:
					    Debug.LogError("Logic error about scenery creation!");
					    break;                        
				}

				loadedSceneries[(int)currScenery] = scenery;
				// Clearing this makes the parent check below attach the new instance.
				lastTargetParent = null;
			}
            
			if(scenery){
				scenery.SetActive(true);
			}

			UpdateCurrentScenryParentIfNeeded(target);	
		}
		else
		{
			Debug.LogWarning("Current scene is NONE!");
		}
	}

	private void UpdateCurrentScenryParentIfNeeded(Transform target)
	{
		// A cached scenery may still sit on an earlier target than the last one, so its own parent
		// is compared too.
		if(lastTargetParent != target || loadedSceneries[(int)currScenery].transform.parent != target)
		{
			lastTargetParent = target;
			if(lastTargetParent){
				loadedSceneries[(int)currScenery].transform.SetParent(lastTargetParent, false);	
			}
		}	
	}

	private ZalveNix.Scenery GetNextAvailableScenery()
	{
		// Starts at -1, so the first call returns index 0, SpringFestival.
		nextSceneryIndex += 1;

		if(nextSceneryIndex >= sceneryStore.availableSceneries.Length)
		{
			nextSceneryIndex = 0;
		}

		return sceneryStore.availableSceneries[nextSceneryIndex];
	}

	internal void UnloadUnusedSceneries()
	{
		for(int i=0; i<loadedSceneries.Length; i++)
		{
			GameObject scenery = loadedSceneries[i];
			// Only inactive instances are destroyed; the scenery on show survives.
			if(scenery != null && !scenery.activeSelf){
				Destroy(scenery);	
				loadedSceneries[i] = null;		
			}			
		}
	}

	private void KillWaitingForResumeTimer()
	{
		// Stops every coroutine on this component, which here is only the grace timer.
		StopAllCoroutines();
		isWaitingForResume = false;
	}

	IEnumerator StartWaitingForResumeTimer()
	{
		yield return new WaitForSeconds(maxWaitingTime);

		// After the grace period currScenery becomes None, so the next find chooses a scenery
		// afresh.
		isWaitingForResume = false;
		HideCurrentScenery();
		currScenery = ZalveNix.Scenery.None;
	}
		
}
