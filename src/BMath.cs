using UnityEngine;

/// <summary>
/// Small maths helpers.
/// </summary>
public static class BMath
{
    /// <summary>
    /// The line y = k * x + b.
    /// </summary>
    public struct KB
    {
        public float k;
        public float b;
    }

    /// <summary>
    /// The line through (x1, y1) and (x2, y2); x1 must differ from x2.
    /// </summary>
    public static KB GetKB(float x1, float y1, float x2, float y2)
    {
        KB kb;
        kb.k = (y2 - y1) / (x2 - x1);
        kb.b = y1 - kb.k * x1;
        return kb;
    }

    /// <summary>
    /// Distance between the two positions in the ground plane, ignoring height.
    /// </summary>
    public static float GetDistanceXZ(Transform a, Transform b)
    {
        Vector3 pa = a.position;
        Vector3 pb = b.position;
        float dx = pa.x - pb.x;
        float dz = pa.z - pb.z;
        return Mathf.Sqrt(dx * dx + dz * dz);
    }
}
