/*
 * Once the main camera passes this object along z, moves it fogDistance forward so it keeps
 * reappearing ahead of the view.
 */
using UnityEngine;

public class PosChangeListen : MonoBehaviour
{
    private Transform _camera;
    private Transform trans;
    private void Start()
    {
        _camera = Camera.main.transform;
        trans = transform;
    }
    private void Update()
    {
        if (_camera.position.z > trans.position.z)
        {
            trans.position += new Vector3(0, 0, SceneRunningBunny.fogDistance);
        }
    }
}
