// Stand-in for the iTween tweening plug-in: moves, scales and rotates an object to the end value over the given time, no easing curve.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeOutQuint,
        easeOutBounce
    }

    private readonly Dictionary<string, Coroutine> running = new Dictionary<string, Coroutine>();

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        Vector3 start = target.transform.position;
        Run(target, "move", time, t => target.transform.position = Vector3.Lerp(start, position, t));
    }

    public static void MoveTo(GameObject target, GameObject destination, float time)
    {
        MoveTo(target, destination.transform.position, time);
    }

    /// <summary>
    /// Reads only the "path" and "time" keys, so easing, delay and callbacks given in the hash are
    /// ignored, unlike iTween; the object runs from its current position along straight segments
    /// through each point at constant speed, where iTween follows a curve through them.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Vector3[] path = (Vector3[])args["path"];
        float time = Convert.ToSingle(args["time"]);
        Vector3[] points = new Vector3[path.Length + 1];
        points[0] = target.transform.position;
        path.CopyTo(points, 1);
        float total = 0f;
        for (int i = 1; i < points.Length; i++)
        {
            total += Vector3.Distance(points[i - 1], points[i]);
        }
        Run(target, "move", time, t =>
        {
            float d = t * total;
            for (int i = 1; i < points.Length; i++)
            {
                float seg = Vector3.Distance(points[i - 1], points[i]);
                if (d <= seg || i == points.Length - 1)
                {
                    target.transform.position = seg > 0f ? Vector3.Lerp(points[i - 1], points[i], Mathf.Min(d / seg, 1f)) : points[i];
                    return;
                }
                d -= seg;
            }
        });
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        Vector3 start = target.transform.localScale;
        Run(target, "scale", time, t => target.transform.localScale = Vector3.Lerp(start, scale, t));
    }

    public static void ShakeScale(GameObject target, Vector3 amount, float time)
    {
        Vector3 start = target.transform.localScale;
        Run(target, "shakescale", time, t =>
        {
            Vector3 shake = t < 1f ? new Vector3(UnityEngine.Random.Range(-amount.x, amount.x), UnityEngine.Random.Range(-amount.y, amount.y), UnityEngine.Random.Range(-amount.z, amount.z)) * (1f - t) : Vector3.zero;
            target.transform.localScale = start + shake;
        });
    }

    // RotateBy's amount is in full turns (x 360), RotateAdd's in degrees, as in iTween.
    public static void RotateBy(GameObject target, Hashtable args)
    {
        Rotate(target, (Vector3)args["amount"] * 360f, Convert.ToSingle(args["time"]));
    }

    public static void RotateAdd(GameObject target, Hashtable args)
    {
        Rotate(target, (Vector3)args["amount"], Convert.ToSingle(args["time"]));
    }

    private static void Rotate(GameObject target, Vector3 amount, float time)
    {
        Vector3 start = target.transform.localEulerAngles;
        Run(target, "rotate", time, t => target.transform.localEulerAngles = start + amount * t);
    }

    // One tween of a kind per object: a new one replaces the running one.
    private static void Run(GameObject target, string kind, float time, Action<float> apply)
    {
        if (!target.activeInHierarchy || time <= 0f)
        {
            apply(1f);
            return;
        }
        iTween runner = target.GetComponent<iTween>();
        if (runner == null)
        {
            runner = target.AddComponent<iTween>();
        }
        Coroutine old;
        if (runner.running.TryGetValue(kind, out old) && old != null)
        {
            runner.StopCoroutine(old);
        }
        runner.running[kind] = runner.StartCoroutine(runner.Tween(time, apply));
    }

    private IEnumerator Tween(float time, Action<float> apply)
    {
        float elapsed = 0f;
        while (elapsed < time)
        {
            apply(elapsed / time);
            yield return null;
            elapsed += Time.deltaTime;
        }
        apply(1f);
    }
}
