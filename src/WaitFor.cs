/*
 * Caches coroutine yield instructions so they are reused rather than reallocated. WaitForSeconds
 * objects are stored per exact float duration in a dictionary, while WaitForFixedUpdate and
 * WaitForEndOfFrame are single shared objects created on first access.
 */
using System.Collections.Generic;
using UnityEngine;

public static class WaitFor
{
    /// <summary>
    /// Keys use exact float equality, so 0.1 and 0.1000001 become separate cached entries.
    /// </summary>
    private static Dictionary<float, WaitForSeconds> waitForSecondsDictionary = new Dictionary<float, WaitForSeconds>(0, new FloatComparer());

    public static WaitForSeconds Seconds(float seconds)
    {
        // On a miss, the new instance is created, stored and assigned to the out variable in one
        // expression.
        if (!waitForSecondsDictionary.TryGetValue(seconds, out WaitForSeconds waitForSeconds))
        {
            waitForSecondsDictionary.Add(seconds, waitForSeconds = new WaitForSeconds(seconds));
        }
        return waitForSeconds;
    }

    private class FloatComparer : IEqualityComparer<float>
    {
        bool IEqualityComparer<float>.Equals(float x, float y)
        {
            return x == y;
        }
        int IEqualityComparer<float>.GetHashCode(float obj)
        {
            return obj.GetHashCode();
        }
    }

    private static WaitForFixedUpdate _FixedUpdate;
    public static WaitForFixedUpdate FixedUpdate
    {
        get
        {
            if (_FixedUpdate == null)
                _FixedUpdate = new WaitForFixedUpdate();
            return _FixedUpdate;
        }
    }
    private static WaitForEndOfFrame _EndOfFrame;
    public static WaitForEndOfFrame EndOfFrame
    {
        get
        {
            if (_EndOfFrame == null)
                _EndOfFrame = new WaitForEndOfFrame();
            return _EndOfFrame;
        }
    }
}
