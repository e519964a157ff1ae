// Stand-in for the LeanTween tween library: the calls the game's scripts make, written from those
// callers. Each tween really moves its value, from where it is when the tween starts (after its
// delay) to the target, frame by frame in scaled time, driven by a hidden kept runner object.
// Curves are linear. As in the library, a paused tween keeps its slot until it is cancelled, and
// once all 400 slots are taken a new tween does not run.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { easeOutCubic, easeInOutQuad, easeInOutBounce }

public class LTDescr {
    internal GameObject go;            // null for a delayed call
    internal Func<Action<float>> begin; // at the start: captures the start value, returns apply(k)
    internal float time, delay, passed;
    internal int loops = 1;            // < 0: forever
    internal bool pingPong, dead, paused;
    Action<float> apply;
    Action onComplete;
    Action<object> onCompleteObj;

    public LTDescr setDelay(float d) { delay = d; return this; }
    public LTDescr setOnComplete(Action a) { onComplete = a; return this; }
    public LTDescr setOnComplete(Action<object> a) { onCompleteObj = a; return this; }
    public LTDescr setLoopPingPong() { loops = -1; pingPong = true; return this; }
    public LTDescr setLoopClamp() { loops = -1; pingPong = false; return this; }
    public LTDescr setRepeat(int n) { loops = n; return this; }
    public LTDescr setEase(LeanTweenType ease) { return this; }
    public LTDescr setEaseInOutSine() { return this; }

    void Fire() { onComplete?.Invoke(); onCompleteObj?.Invoke(null); }

    // false once the tween is over
    internal bool Tick(float dt) {
        if (dead || (begin != null && go == null)) return false;
        if (paused) return true;
        if (delay > 0) {
            delay -= dt;
            if (delay > 0) return true;
            dt = -delay;
            delay = 0;
        }
        if (begin != null && apply == null) apply = begin();
        passed += dt;
        if (begin == null) { // delayed call: fires once per elapsed time, loops times
            float step = Math.Max(time, 1e-4f);
            while (passed >= step) {
                passed -= step;
                if (loops > 0 && --loops == 0) dead = true;
                Fire();
                if (dead) return false;
            }
            return true;
        }
        float t = time > 0 ? passed / time : float.MaxValue;
        if (loops > 0 && t >= loops) { apply(1); dead = true; Fire(); return false; }
        float cycle = (float)Math.Floor(t), k = t - cycle;
        if (pingPong && ((long)cycle & 1) == 1) k = 1 - k;
        apply(k);
        return true;
    }
}

public static class LeanTween {
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static LeanTweenRunner runner;

    public static void init() {
        if (runner != null) return;
        tweens.Clear(); // tweens of a destroyed runner went with it
        var holder = new GameObject("~LeanTween");
        runner = holder.AddComponent<LeanTweenRunner>();
        UnityEngine.Object.DontDestroyOnLoad(holder);
    }

    internal static void Update(float dt) {
        foreach (var t in tweens.ToArray())
            if (!t.Tick(dt)) { t.dead = true; tweens.Remove(t); }
    }

    static LTDescr Add(GameObject go, float time, Func<Action<float>> begin) {
        init();
        var d = new LTDescr { go = go, time = time, begin = begin };
        Keep(d);
        return d;
    }

    static void Keep(LTDescr d) {
        if (tweens.Count < 400) tweens.Add(d);
        else StandIn.Print("LeanTween: out of tween slots");
    }

    static LTDescr Float(GameObject go, float time, Func<float> get, Action<float> set, float to) =>
        Add(go, time, () => { float a = get(); return k => set(a + (to - a) * k); });

    static LTDescr Vec(GameObject go, float time, Func<Vector3> get, Action<Vector3> set, Vector3 to) =>
        Add(go, time, () => { Vector3 a = get(); return k => set(a + (to - a) * k); });

    public static LTDescr moveLocalX(GameObject go, float to, float time) =>
        Float(go, time, () => go.transform.localPosition.x,
            v => { var p = go.transform.localPosition; p.x = v; go.transform.localPosition = p; }, to);

    public static LTDescr moveLocalY(GameObject go, float to, float time) =>
        Float(go, time, () => go.transform.localPosition.y,
            v => { var p = go.transform.localPosition; p.y = v; go.transform.localPosition = p; }, to);

    public static LTDescr moveLocal(GameObject go, Vector3 to, float time) =>
        Vec(go, time, () => go.transform.localPosition, v => go.transform.localPosition = v, to);

    public static LTDescr moveX(GameObject go, float to, float time) =>
        Float(go, time, () => go.transform.position.x,
            v => { var p = go.transform.position; p.x = v; go.transform.position = p; }, to);

    public static LTDescr moveY(GameObject go, float to, float time) =>
        Float(go, time, () => go.transform.position.y,
            v => { var p = go.transform.position; p.y = v; go.transform.position = p; }, to);

    public static LTDescr scale(GameObject go, Vector3 to, float time) =>
        Vec(go, time, () => go.transform.localScale, v => go.transform.localScale = v, to);

    public static LTDescr scaleY(GameObject go, float to, float time) =>
        Float(go, time, () => go.transform.localScale.y,
            v => { var s = go.transform.localScale; s.y = v; go.transform.localScale = s; }, to);

    // SpriteRenderer colour alpha, else the UI Graphic's
    public static LTDescr alpha(GameObject go, float to, float time) =>
        Float(go, time, () => {
            var sr = go.GetComponent<SpriteRenderer>();
            if (sr != null) return sr.color.a;
            var g = go.GetComponent<UnityEngine.UI.Graphic>();
            return g != null ? g.color.a : 1f;
        }, v => {
            var sr = go.GetComponent<SpriteRenderer>();
            if (sr != null) { var c = sr.color; c.a = v; sr.color = c; return; }
            var g = go.GetComponent<UnityEngine.UI.Graphic>();
            if (g != null) { var c = g.color; c.a = v; g.color = c; }
        }, to);

    public static LTDescr rotateAroundLocal(GameObject go, Vector3 axis, float degrees, float time) =>
        Add(go, time, () => {
            Vector3 a = go.transform.localEulerAngles;
            return k => go.transform.localEulerAngles = a + axis * (degrees * k);
        });

    public static LTDescr delayedCall(float time, Action call) {
        init();
        var d = new LTDescr { time = time }.setOnComplete(call);
        Keep(d);
        return d;
    }

    // stops the object's tweens where they are
    public static void pause(GameObject go) {
        foreach (var t in tweens)
            if (object.ReferenceEquals(t.go, go)) t.paused = true;
    }

    // drops the object's tweens
    public static void cancel(GameObject go) {
        foreach (var t in tweens)
            if (object.ReferenceEquals(t.go, go)) t.dead = true;
    }
}

class LeanTweenRunner : MonoBehaviour {
    void Update() { LeanTween.Update(Time.deltaTime); }
}
