// Stand-in for the iTween library: ValueTo eases a number from one value to another and sends each value on,
// driven by the frame loop. Keys it doesn't know are ignored.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    float from, to, delay, time, elapsed;
    string onupdate;
    GameObject onupdatetarget;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i < args.Length - 1; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.from = Convert.ToSingle(args["from"]);
        tween.to = Convert.ToSingle(args["to"]);
        tween.delay = Convert.ToSingle(args["delay"]);
        tween.time = Convert.ToSingle(args["time"]);
        tween.onupdate = (string)args["onupdate"];
        tween.onupdatetarget = (GameObject)args["onupdatetarget"];
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay)
        {
            return;
        }
        float t = Math.Min((elapsed - delay) / time, 1f);
        // easeOutCubic
        float eased = 1f - (1f - t) * (1f - t) * (1f - t);
        onupdatetarget.SendMessage(onupdate, from + (to - from) * eased);
        if (t >= 1f)
        {
            enabled = false;
        }
    }
}
