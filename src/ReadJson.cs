using UnityEngine;

public static class ReadJson
{
    /// <summary>
    /// Parses the TextAsset Resources/Json/name.
    /// </summary>
    public static T GetT<T>(string name)
    {
        TextAsset asset = Resources.Load<TextAsset>("Json/" + name);
        return JsonUtility.FromJson<T>(asset.text);
    }
}
