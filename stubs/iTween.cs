// Stand-in for the iTween tween library: a small working replacement. A running tween is an
// iTween component on its object; it moves its value frame by frame over its time, ends at the
// exact target (punch and shake end where they began), then sends oncomplete and removes itself.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    string kind, easetype = "easeoutexpo", oncomplete;
    GameObject oncompletetarget;
    Func<Action<float>> begin;
    Action<float> apply;
    Action restore;
    float time = 1, delay, speed, elapsed;
    bool pingpong, backwards, stopped;

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    static float F(Hashtable h, string key, float fallback) => h.ContainsKey(key) ? Convert.ToSingle(h[key]) : fallback;
    static Vector3 Axes(Hashtable h, Vector3 v) => new Vector3(F(h, "x", v.x), F(h, "y", v.y), F(h, "z", v.z));
    static Vector3 Amount(Hashtable h) => Axes(h, Vector3.zero);

    static iTween Launch(GameObject go, Hashtable h, string kind, Func<iTween, Action<float>> build)
    {
        foreach (var old in go.components.OfType<iTween>().Where(t => t.kind == kind && !t.stopped).ToList())
            old.Stop(true);
        var tween = go.AddComponent<iTween>();
        tween.kind = kind;
        tween.time = F(h, "time", 1);
        tween.delay = F(h, "delay", 0);
        tween.speed = F(h, "speed", 0);
        tween.easetype = ((h["easetype"] as string) ?? tween.easetype).ToLowerInvariant();
        // Only pingpong is read, so any other looptype, loop among them, runs once here, while
        // iTween's loop restarts the tween from its start each time.
        tween.pingpong = h["looptype"] as string == "pingpong";
        tween.oncomplete = h["oncomplete"] as string;
        tween.oncompletetarget = h["oncompletetarget"] as GameObject ?? go;
        tween.begin = () => build(tween);
        return tween;
    }

    /// <summary>A tween from a to b; with speed the time is the distance over it.</summary>
    Action<float> Between(Vector3 a, Vector3 b, Action<Vector3> set)
    {
        if (speed > 0) time = (b - a).magnitude / speed;
        return t => set(t >= 1 ? b : Vector3.Lerp(a, b, t));
    }

    static Action<float> Move(iTween tw, Transform tr, Vector3 to) => tw.Between(tr.position, to, v => tr.position = v);
    static Action<float> Scale(iTween tw, Transform tr, Vector3 to) => tw.Between(tr.localScale, to, v => tr.localScale = v);

    public static void MoveTo(GameObject target, Hashtable args) =>
        Launch(target, args, "move", tw => Move(tw, target.transform, Axes(args, target.transform.position)));

    public static void MoveFrom(GameObject target, Hashtable args)
    {
        var to = target.transform.position;
        target.transform.position = Axes(args, to);
        Launch(target, args, "move", tw => Move(tw, target.transform, to));
    }

    public static void MoveAdd(GameObject target, Hashtable args) =>
        Launch(target, args, "move", tw => Move(tw, target.transform, target.transform.position + Amount(args)));

    public static void ScaleTo(GameObject target, Hashtable args) =>
        Launch(target, args, "scale", tw => Scale(tw, target.transform, Axes(args, target.transform.localScale)));

    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        var to = target.transform.localScale;
        target.transform.localScale = Axes(args, to);
        Launch(target, args, "scale", tw => Scale(tw, target.transform, to));
    }

    public static void RotateAdd(GameObject target, Hashtable args) => Launch(target, args, "rotate", tw =>
    {
        var start = target.transform.localRotation;
        return t => target.transform.localRotation = start * Quaternion.Euler(Amount(args) * t);
    });

    public static void PunchScale(GameObject target, Vector3 amount, float time) =>
        PunchScale(target, Hash("x", amount.x, "y", amount.y, "z", amount.z, "time", time));

    public static void PunchScale(GameObject target, Hashtable args) => Launch(target, args, "punch", tw =>
    {
        var tr = target.transform;
        var start = tr.localScale;
        if (tw.speed > 0) tw.time = Amount(args).magnitude / tw.speed;
        tw.restore = () => tr.localScale = start;
        return t => tr.localScale = start + Amount(args) * (float)(Math.Sin(t * Math.PI * 3) * (1 - t));
    });

    public static void ShakePosition(GameObject target, Hashtable args) => Launch(target, args, "shake", tw =>
    {
        var tr = target.transform;
        var start = tr.position;
        var a = Amount(args);
        tw.restore = () => tr.position = start;
        return t => tr.position = t >= 1 ? start
            : start + Vector3.Scale(a, new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f))) * (1 - t);
    });

    static Action<float> Fade(GameObject go, float alpha)
    {
        var renderers = go.transform.GetComponentsInChildren<SpriteRenderer>();
        var from = renderers.Select(r => r.color.a).ToArray();
        return t =>
        {
            for (int i = 0; i < renderers.Length; i++)
            {
                var c = renderers[i].color;
                renderers[i].color = new Color(c.r, c.g, c.b, Mathf.Lerp(from[i], alpha, t));
            }
        };
    }

    public static void FadeTo(GameObject target, float alpha, float time) =>
        Launch(target, Hash("time", time), "fade", tw => Fade(target, alpha));

    static GameObject cameraFade;

    /// <summary>The object whose colour stands for the fade over the camera.</summary>
    public static GameObject CameraFadeAdd()
    {
        if (cameraFade == null)
        {
            cameraFade = new GameObject("iTween Camera Fade");
            cameraFade.AddComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
        }
        return cameraFade;
    }

    public static void CameraFadeTo(Hashtable args) =>
        Launch(CameraFadeAdd(), args, "camerafade", tw => Fade(cameraFade, F(args, "amount", 1)));

    /// <summary>Stops every tween in the scene.</summary>
    public static void Stop()
    {
        foreach (iTween t in FindObjectsOfType(typeof(iTween))) t.Stop(false);
    }

    void Stop(bool putBack)
    {
        stopped = true;
        if (putBack) restore?.Invoke();
        Host.DestroyNow(this);
    }

    /// <summary>
    /// Every easetype other than linear gives the same smoothstep curve here, so easeoutexpo and
    /// the rest look alike, whereas iTween gives each easetype its own curve.
    /// </summary>
    float Ease(float t) => easetype == "linear" ? t : t * t * (3 - 2 * t);

    void Update()
    {
        if (stopped) return;
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (apply == null) apply = begin();
        float t = time <= 0 ? 1 : Math.Min(1, (elapsed - delay) / time);
        apply(t >= 1 ? (backwards ? 0 : 1) : Ease(backwards ? 1 - t : t));
        if (t < 1) return;
        if (pingpong)
        {
            backwards = !backwards;
            elapsed = delay;
            return;
        }
        stopped = true;
        Destroy(this);
        // The message goes without an argument, and an oncompleteparams entry is ignored here,
        // whereas iTween passes it to the oncomplete method.
        if (oncomplete != null && oncompletetarget)
            oncompletetarget.SendMessage(oncomplete, SendMessageOptions.DontRequireReceiver);
    }
}
