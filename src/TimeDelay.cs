using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs each added action once, after its duration has passed in frame time.
/// </summary>
public class TimeDelay : MonoBehaviour
{
    private static TimeDelay instance;

    public static TimeDelay Instance
    {
        get
        {
            if(instance == null)
            {
                GameObject go = new GameObject("TimeDelay");
                go.hideFlags = HideFlags.HideInHierarchy;
                instance = go.AddComponent<TimeDelay>();
            }
            return instance;
        }
    }

    /// <summary>
    /// Seconds left for each pending action.
    /// </summary>
    private Dictionary<TimeDelayInfo, float> delays = new Dictionary<TimeDelayInfo, float>();

    public void AddAction(float seconds, Action action)
    {
        AddAction(new TimeDelayInfo() { action = action, duration = seconds });
    }

    public void AddAction(TimeDelayInfo info)
    {
        delays[info] = info.duration;
    }

    public void RemoveAction(TimeDelayInfo info)
    {
        delays.Remove(info);
    }

    void Update()
    {
        // A snapshot, so actions may add or remove actions while this runs.
        foreach(var info in new List<TimeDelayInfo>(delays.Keys))
        {
            float left;
            if(!delays.TryGetValue(info, out left))
                continue;
            left -= Time.deltaTime;
            if(left > 0)
            {
                delays[info] = left;
                continue;
            }
            delays.Remove(info);
            if(info.action != null)
                info.action();
        }
    }
}
