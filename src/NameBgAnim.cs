/*
 * Plays a decaying shake on a UI element after StartShake. It is a sine with phase speed 20
 * radians per second, and its amplitude falls by 10 per second. For Rope it is applied as z
 * rotation in degrees; for Plate it is an x offset with y fixed at -128.
 */
using UnityEngine;

public class NameBgAnim : MonoBehaviour
{
    public Type type;

    private RectTransform trans;
    private float shakeValue;

    public enum Type
    {
        Rope, Plate
    }

    private void Awake()
    {
        trans = GetComponent<RectTransform>();
    }

    private float radian;

    private void Update()
    {
        if (shakeValue > 0)
        {
            shakeValue -= 10 * Time.deltaTime;
            if (type == Type.Rope)
            {
                radian += 20 * Time.deltaTime;
                float a = Mathf.Sin(radian) * shakeValue;
                trans.localEulerAngles = new Vector3(0, 0, a);
            }
            else if (type == Type.Plate)
            {
                radian += 20 * Time.deltaTime;
                float a = Mathf.Sin(radian) * shakeValue;
                trans.anchoredPosition3D = new Vector3(a, -128, 0);
            }
        }
    }

    internal void StartShake()
    {
        radian = 0;
        if (type == Type.Rope)
        {
            // At 10 per second, the rope shake lasts 2 seconds and the plate shake 1.8.
            shakeValue = 20;
        }
        else if (type == Type.Plate)
        {
            shakeValue = 18;
        }
    }
}
