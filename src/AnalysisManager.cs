using UnityEngine;

public class AnalysisManager : Singleton<AnalysisManager>
{
    private AndroidJavaObject jo;
    public AnalysisManager()
    {
#if UNITY_EDITOR
#else
        if(Application.platform == RuntimePlatform.Android&&PlatformController.instance.UseAnalysis)
        {
            using (var pluginClass = new AndroidJavaClass(Application.identifier + ".Firebase"))
            {
                using (var playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (var activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo = pluginClass.CallStatic<AndroidJavaObject>("getInstance", activity);
                    }
                }
            }
        }
#endif



    }

    public void Analysis(string name,string action,string label)
    {
#if UNITY_EDITOR
#else
        if (Application.platform == RuntimePlatform.Android&&PlatformController.instance.UseAnalysis)
        {
            jo.Call("logEvent", name, action, label);
        }
#endif
    }

    public void Analysis(string name,string label)
    {
#if UNITY_EDITOR
#else
        if (Application.platform == RuntimePlatform.Android&&PlatformController.instance.UseAnalysis)
        {
            jo.Call("logEvent", name, label);
        }
#endif
    }

    public void Analysis(string name,string action,long value)
    {
#if UNITY_EDITOR
#else
        if (Application.platform == RuntimePlatform.Android&&PlatformController.instance.UseAnalysis)
        {
            jo.Call("logEvent", name, action, value);
        }
#endif
    }
}
