/*
 * Reacts to Vuforia tracking changes on this object's TrackableBehaviour by loading AR content
 * when the target is found and unloading it when it is lost. Start registers the handler and
 * OnDestroy unregisters it, while OnTrackableStateChanged sorts each new status into found or
 * lost. Callers can set delegates to veto tracking or to replace the default load and unload
 * steps. The content is one instance of arPrefab parented under this object and held in model,
 * whose presence drives arContentLoaded.
 */
using UnityEngine;
using Vuforia;

/// <summary>
/// A custom handler that implements the ITrackableEventHandler interface.
/// </summary>
public class DynamicLoadingARTrackableEventHandler : MonoBehaviour,
                                              ITrackableEventHandler, IARControl
{
    #region PUBLIC_MEMBERS
    
    public string modelPrefabName;
    #endregion // PUBLIC_MEMBERS
    
    #region PRIVATE_MEMBER_VARIABLES
    
    /// <summary>
    /// Returned by arPrefab when useGameObjectNameAsPrefab is true; otherwise arPrefab loads
    /// modelPrefabName from Resources instead.
    /// </summary>
    [SerializeField] GameObject modelPrefab;
    public bool useGameObjectNameAsPrefab = true;
    /// <summary>
    /// The setter below also toggles renderers and colliders, while LoadARContent and
    /// UnloadARContent set this flag without touching them.
    /// </summary>
    private bool _arVisible = true;

    
    protected TrackableBehaviour mTrackableBehaviour;
    protected GameObject model;
    #endregion // PRIVATE_MEMBER_VARIABLES
    
    #region PUBLIC_DELEGATES
    
    public delegate bool ShouldStartTracking(GameObject go);
    public delegate void DidStartTracking(GameObject go);
    public delegate void DidStopTracking(GameObject go);
    
    /// <summary>
    /// Delegate for shouldStartTracking
    /// </summary>
    public ShouldStartTracking shouldStartTrackingDelegate;
    
    /// <summary>
    /// Delegate for didStartTracking
    /// </summary>
    public DidStartTracking didStartTrackingDelegate;
    
    /// <summary>
    /// Delegate for didStopTracking
    /// </summary>
    public DidStopTracking didStopTrackingDelegate;
    
    #endregion // PUBLIC_DELEGATES
    
    #region PROPERTIES
    
    public bool arContentVisible
    {
        get {
            return _arVisible;
        }
        set {
            _arVisible = value;
            
            // Reaches every Renderer and Collider on this object and below it, inactive ones
            // included, so it also hides any other children, not just model.
            SetChildrenVisible(_arVisible);
        }
        
    }
    #endregion // PROPERTIES
    
    #region MONOBEHAVIOUR_METHODS
    
    protected void Start()
    {
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        // Without a TrackableBehaviour on the same object, no tracking events ever reach this
        // handler.
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
    }
    
    void OnDestroy()
    {
        if (mTrackableBehaviour)
        {
            // Unregistering stops the trackable from calling back into a destroyed handler.
            mTrackableBehaviour.UnregisterTrackableEventHandler(this);
            mTrackableBehaviour = null;
        }
    }
    #endregion // MONOBEHAVIOUR_METHODS
    
    #region PUBLIC_METHODS
    
    /// <summary>
    /// Implementation of the ITrackableEventHandler function called when the
    /// tracking state changes.
    /// </summary>
    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus)
    {
        // DETECTED, TRACKED and EXTENDED_TRACKED count as found; every other status counts as
        // lost.
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED ||
            newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
        {
            OnTrackingFound();
        }
        else
        {
            OnTrackingLost();
        }
    }
    
    /// <summary>
    /// Loads and attaches game object to detect prefab that asset can
    /// be associated with. This is likely to be either model or effect
    /// but may be anything that unity supports.
    /// </summary>
    public void LoadARContent()
    {
        // Only the first found event after an unload creates an instance; later ones reuse model.
        // If arPrefab is null nothing is created, yet the visible flag is still set.
        if (model == null) {
            GameObject arPrefabToLoad = arPrefab;
            if(arPrefabToLoad){
                model = Instantiate(arPrefabToLoad) as GameObject;
                // Passing false keeps the prefab's local position, rotation and scale, now
                // relative to this object.
                model.transform.SetParent(transform, false);
            }
            _arVisible = true;
        }
    }
    
    /// <summary>
    /// Unloads asset
    /// </summary>
    public void UnloadARContent()
    {
        if (model) {
            Destroy(model);
            model = null;
            // The flag is cleared only when something was actually destroyed.
            _arVisible = false;
        }
    }

    /// <summary>
    /// Drops the reference without destroying the object, so the next LoadARContent makes a fresh
    /// instance while the old one stays in the scene.
    /// </summary>
    public void ResetARContent()
    {
        model = null;
    }
    
    public GameObject GetARContent(){
        return model;
    }
    
    public bool arContentLoaded{
        get {
            return model != null;
        }
    }
    #endregion // PUBLIC_METHODS
    
    public GameObject arPrefab{
        get {
            if (useGameObjectNameAsPrefab)
            {
                return modelPrefab;
            }
            else
            {
                // Loads again on every read; Resources.Load returns null when no asset of that
                // name exists, which leaves LoadARContent with nothing to instantiate.
                return Resources.Load<GameObject>(modelPrefabName);
            }
        }
    }

    #region PROTECTED_METHODS
    
    protected void SetChildrenVisible(bool visible)
    {
        var renderers = this.GetComponentsInChildren<Renderer>(true);
        var colliders = this.GetComponentsInChildren<Collider>(true);
        
        foreach (var component in renderers) {
            component.enabled = visible;
        }
        
        foreach (var component in colliders) {
            component.enabled = visible;
        }
    }
    
    
    protected void OnTrackingFound()
    {
        
        // mTrackableBehaviour is set here because this runs only from OnTrackableStateChanged,
        // which Start registers.
        Debug.Log("Dyn Trackable " + mTrackableBehaviour.TrackableName + " found");
        
        bool shouldStartTracking = true;
        
        if (shouldStartTrackingDelegate != null) {
            // A false return vetoes the whole found step, including the default load.
            shouldStartTracking = shouldStartTrackingDelegate(this.gameObject);
        }
        
        if (shouldStartTracking) {
            // A didStartTrackingDelegate replaces LoadARContent rather than adding to it, so the
            // delegate must load content itself if any is wanted.
            if (didStartTrackingDelegate != null) {
                didStartTrackingDelegate(this.gameObject);
            }
            else {
                
                LoadARContent();
            }
        }
        
    }
    
    
    protected void OnTrackingLost()
    {
        Debug.Log("Dyn Trackable " + mTrackableBehaviour.TrackableName + " lost");
        // Likewise a didStopTrackingDelegate replaces UnloadARContent, and model stays alive
        // unless the delegate removes it.
        if (didStopTrackingDelegate != null) {
            didStopTrackingDelegate(this.gameObject);
        }
        else {
            UnloadARContent();
        }
    }
    
    #endregion // PROTECTED_METHODS
}
