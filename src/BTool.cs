/*
 * Sets or animates a transform's position, scale and euler rotation and the alpha of UI Graphics,
 * and also builds a scaling canvas and checks reachability. Each animated call captures the start
 * value, then hands BTween.Run a closure that maps progress 0..1 onto the property. The closure is
 * keyed by the transform and a kind string. BTween's one persistent runner steps every tween in
 * Update, optionally passes progress through an ease, and removes the tween before calling onEnd.
 * The instant setters stop that kind's running tween first, so a later frame does not overwrite
 * them.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// Small helpers for the baike scenes: tweens of position, scale, rotation and UI alpha, a
/// canvas maker and the network check. A call without a time sets the value at once; a call
/// with a time runs frame by frame in scaled time on the BTween runner and calls onEnd at the end.
/// </summary>
public static class BTool
{
    public static bool IsNetWorkOK
    {
        // Any reachability other than NotReachable counts as OK, whether over carrier data or a
        // local area network.
        get { return Application.internetReachability != NetworkReachability.NotReachable; }
    }

    public static Canvas CreateCanvas(float width, float height)
    {
        GameObject go = new GameObject("Canvas");
        Canvas canvas = go.AddComponent<Canvas>();
        CanvasScaler scaler = go.AddComponent<CanvasScaler>();
        scaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
        scaler.referenceResolution = new Vector2(width, height);
        // Without a GraphicRaycaster, UI elements under this canvas receive no pointer events.
        go.AddComponent<GraphicRaycaster>();
        return canvas;
    }

    #region 移动
    public static void Move(Transform t, Vector3 to, float time, bool worldSpace, BTween.EaseType ease)
    {
        // GetEase maps any EaseType beyond the first four to ExpoEaseOut.
        Move(t, to, time, worldSpace, BTween.GetEase(ease), null);
    }

    public static void Move(Transform t, Vector3 to, float time, bool worldSpace, Action onEnd)
    {
        // A null ease makes the runner apply progress linearly.
        Move(t, to, time, worldSpace, null, onEnd);
    }

    static void Move(Transform t, Vector3 to, float time, bool worldSpace, Func<float, float> ease, Action onEnd)
    {
        // The start is read now, in the same space as to, not when the first frame runs;
        // "position" and "localPosition" are separate kinds, so a world and a local move can run
        // on one transform together.
        Vector3 from = worldSpace ? t.position : t.localPosition;
        BTween.Run(t, worldSpace ? "position" : "localPosition", time, ease, onEnd, delegate(float k)
        {
            // From (0,0,0) to (10,0,0) at k 0.5 gives (5,0,0); the back eases push k past 0..1, so
            // the object overshoots.
            Vector3 p = from + (to - from) * k;
            if (worldSpace)
                t.position = p;
            else
                t.localPosition = p;
        });
    }
    #endregion

    #region 缩放
    public static void Scale(Transform t, Vector3 to)
    {
        // Stopping first keeps a running scale tween from overwriting this value next frame.
        BTween.Stop(t, "scale");
        t.localScale = to;
    }

    public static void Scale(Transform t, Vector3 to, float time, BTween.EaseType ease)
    {
        Scale(t, to, time, ease, null);
    }

    public static void Scale(Transform t, Vector3 to, float time, BTween.EaseType ease, Action onEnd)
    {
        Vector3 from = t.localScale;
        BTween.Run(t, "scale", time, BTween.GetEase(ease), onEnd, delegate(float k)
        {
            t.localScale = from + (to - from) * k;
        });
    }
    #endregion

    #region 旋转
    /// <summary>
    /// Turns to the given euler angles, each axis the short way round.
    /// </summary>
    public static void Rotate(Transform t, Vector3 euler, float time, bool worldSpace)
    {
        Vector3 from = worldSpace ? t.eulerAngles : t.localEulerAngles;
        // Each axis turns the short way: from 350 to 10, (10 - 350) % 360 is -340, below -180, so
        // it becomes +20.
        Vector3 delta = new Vector3(DeltaAngle(from.x, euler.x), DeltaAngle(from.y, euler.y), DeltaAngle(from.z, euler.z));
        // Rotation has no ease and no onEnd, so it is always linear.
        BTween.Run(t, worldSpace ? "rotation" : "localRotation", time, null, null, delegate(float k)
        {
            Vector3 e = from + delta * k;
            if (worldSpace)
                t.eulerAngles = e;
            else
                t.localEulerAngles = e;
        });
    }

    static float DeltaAngle(float from, float to)
    {
        // C# % keeps the sign of the dividend, so d starts in (-360, 360) and the two checks bring
        // it into [-180, 180].
        float d = (to - from) % 360f;
        if (d > 180f) d -= 360f;
        if (d < -180f) d += 360f;
        return d;
    }
    #endregion

    #region 透明度
    /// <summary>
    /// Sets the alpha of every Graphic under t (t included).
    /// </summary>
    public static void Alpha(Transform t, float alpha)
    {
        BTween.Stop(t, "alpha");
        // Passing true includes inactive children.
        foreach (Graphic g in t.GetComponentsInChildren<Graphic>(true))
        {
            SetAlpha(g, alpha);
        }
    }

    public static void Alpha(Transform t, float alpha, float time)
    {
        Alpha(t, alpha, time, null);
    }

    public static void Alpha(Transform t, float alpha, float time, BTween.EaseType ease)
    {
        Alpha(t, alpha, time, BTween.GetEase(ease));
    }

    static void Alpha(Transform t, float alpha, float time, Func<float, float> ease)
    {
        // The set of graphics is fixed at the call, so graphics added later are not faded.
        Graphic[] graphics = t.GetComponentsInChildren<Graphic>(true);
        float[] from = new float[graphics.Length];
        for (int i = 0; i < graphics.Length; i++)
        {
            // Each graphic keeps its own start alpha, so differently faded children all reach
            // alpha together.
            from[i] = graphics[i].color.a;
        }
        BTween.Run(t, "alpha", time, ease, null, delegate(float k)
        {
            for (int i = 0; i < graphics.Length; i++)
            {
                // A graphic destroyed during the fade tests false and is skipped.
                if (graphics[i])
                    SetAlpha(graphics[i], from[i] + (alpha - from[i]) * k);
            }
        });
    }

    static void SetAlpha(Graphic g, float alpha)
    {
        Color c = g.color;
        c.a = alpha;
        g.color = c;
    }
    #endregion
}

/// <summary>
/// The runner of BTool's tweens: one hidden object kept across scenes that advances every tween
/// each frame by the scaled delta time. A new tween of the same kind on the same transform
/// replaces the running one.
/// </summary>
public class BTween : MonoBehaviour
{
    public enum EaseType
    {
        BackEaseIn,
        BackEaseOut,
        BounceEaseOut,
        ExpoEaseIn,
        ExpoEaseOut,
    }

    class Tween
    {
        public Transform target;
        public string kind;
        public float time;
        public float elapsed;
        public Func<float, float> ease;
        public Action<float> apply;
        public Action onEnd;
    }

    static BTween instance;
    readonly List<Tween> tweens = new List<Tween>();

    static BTween GetInstance()
    {
        // Unity's bool test also recreates the runner if its object was destroyed.
        if (!instance)
        {
            GameObject go = new GameObject("BTween");
            // The runner survives scene loads; tweens whose target died with a scene are dropped
            // in Update.
            DontDestroyOnLoad(go);
            instance = go.AddComponent<BTween>();
        }
        return instance;
    }

    internal static void Run(Transform target, string kind, float time, Func<float, float> ease, Action onEnd, Action<float> apply)
    {
        // Stopping first keeps at most one tween per target and kind.
        Stop(target, kind);
        Tween tween = new Tween();
        tween.target = target;
        tween.kind = kind;
        tween.time = time;
        tween.ease = ease;
        tween.apply = apply;
        tween.onEnd = onEnd;
        GetInstance().tweens.Add(tween);
    }

    internal static void Stop(Transform target, string kind)
    {
        // With no runner there is nothing to stop, and none is created.
        if (!instance)
            return;
        instance.tweens.RemoveAll(tw => tw.target == target && tw.kind == kind);
    }

    void Update()
    {
        // A copy, because an onEnd may start or stop tweens.
        foreach (Tween tween in tweens.ToArray())
        {
            // An onEnd earlier in this frame may have removed this tween.
            if (!tweens.Contains(tween))
                continue;
            // A destroyed target drops the tween without calling onEnd.
            if (!tween.target)
            {
                tweens.Remove(tween);
                continue;
            }
            tween.elapsed += Time.deltaTime;
            // With time 0.5 and elapsed 0.6, k clamps to 1; a time of 0 or less finishes on the
            // first Update, not at the call.
            float k = tween.time > 0 ? Mathf.Clamp01(tween.elapsed / tween.time) : 1f;
            tween.apply(tween.ease != null ? tween.ease(k) : k);
            if (k >= 1f)
            {
                // Removing before onEnd means a tween that onEnd starts on the same target and
                // kind is not removed.
                tweens.Remove(tween);
                if (tween.onEnd != null)
                    tween.onEnd();
            }
        }
    }

    internal static Func<float, float> GetEase(EaseType ease)
    {
        switch (ease)
        {
            case EaseType.BackEaseIn:
                return BackEaseIn;
            case EaseType.BackEaseOut:
                return BackEaseOut;
            case EaseType.BounceEaseOut:
                return BounceEaseOut;
            case EaseType.ExpoEaseIn:
                return ExpoEaseIn;
            default:
                return ExpoEaseOut;
        }
    }

    #region 缓动函数 (t from 0 to 1)
    const float kBack = 1.70158f;

    static float BackEaseIn(float t)
    {
        // At t = 1 this gives 1 × (2.70158 − 1.70158) = 1; before that it dips below 0.
        return t * t * ((kBack + 1) * t - kBack);
    }

    static float BackEaseOut(float t)
    {
        t -= 1;
        return t * t * ((kBack + 1) * t + kBack) + 1;
    }

    static float BounceEaseOut(float t)
    {
        if (t < 1 / 2.75f)
            return 7.5625f * t * t;
        if (t < 2 / 2.75f)
        {
            t -= 1.5f / 2.75f;
            return 7.5625f * t * t + 0.75f;
        }
        if (t < 2.5f / 2.75f)
        {
            t -= 2.25f / 2.75f;
            return 7.5625f * t * t + 0.9375f;
        }
        t -= 2.625f / 2.75f;
        // At t = 1, t becomes 0.04545 and 7.5625 × 0.002066 + 0.984375 gives 1.
        return 7.5625f * t * t + 0.984375f;
    }

    static float ExpoEaseIn(float t)
    {
        // Without the t <= 0 case, t = 0 would give 2^-10, not 0.
        return t <= 0 ? 0 : Mathf.Pow(2, 10 * (t - 1));
    }

    static float ExpoEaseOut(float t)
    {
        // The t >= 1 case makes the end exactly 1 instead of 1 − 2^-10.
        return t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
    }
    #endregion
}
