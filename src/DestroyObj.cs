using UnityEngine;

/// <summary>
/// Destroys its object on the 11th frame, so lifetime depends on frame rate.
/// </summary>
public class DestroyObj : MonoBehaviour
{
    int tim;
    void Update()
    {
        tim++;
        if (tim > 10)
        {
            Destroy(gameObject);
        }
    }
}
