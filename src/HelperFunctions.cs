using System;
using System.Collections;
using UnityEngine;

public static class HelperFunctions
{
    /// <summary>
    /// Runs the action once, after the delay, as a coroutine on the owner, so it stops with its owner.
    /// With realtime set the wait ignores the time scale.
    /// </summary>
    public static void Invoke(MonoBehaviour owner, Action action, float delay, bool realtime = false)
    {
        owner.StartCoroutine(InvokeAfter(action, delay, realtime));
    }

    private static IEnumerator InvokeAfter(Action action, float delay, bool realtime)
    {
        if (realtime)
        {
            yield return new WaitForSecondsRealtime(delay);
        }
        else
        {
            yield return WaitFor.Seconds(delay);
        }
        action();
    }
}
