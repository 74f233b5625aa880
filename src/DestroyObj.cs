/*
 * Destroys its GameObject on the eleventh Update after it starts.
 */
using UnityEngine;

public class DestroyObj : MonoBehaviour
{
    int frameCount;
    void Update()
    {
        frameCount++;
        if (frameCount > 10)
        {
            Destroy(gameObject);
        }
    }
}
