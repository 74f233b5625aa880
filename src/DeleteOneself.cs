using UnityEngine;

/// <summary>
/// Destroys its own GameObject MyTime seconds after Start. A value of zero or less destroys it at
/// the end of the frame.
/// </summary>
public class DeleteOneself : MonoBehaviour
{
    public float MyTime;

    // Use this for initialization
    void Start()
    {
        Destroy(gameObject, MyTime);
    }
}
