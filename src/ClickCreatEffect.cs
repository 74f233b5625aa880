/*
 * Spawns a copy of EffectObject under this object's parent on each click, reset to the parent's
 * origin with no rotation and unit scale; while i is set, it also spawns one every four seconds.
 */
using UnityEngine;

public class ClickCreatEffect : MonoBehaviour
{
    public bool i;
    private float timer;

    public GameObject EffectObject;

    void OnMouseDown()
    {
        GameObject go = Instantiate(EffectObject) as GameObject;
        go.transform.parent = gameObject.transform.parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }

    void Update()
    {
        if (i)
        {
            timer += Time.deltaTime;

            if (timer > 4f)
            {
                timer = 0;
                OnMouseDown();
            }
        }
    }
}
