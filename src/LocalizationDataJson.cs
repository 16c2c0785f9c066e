using System;

[Serializable]
public class LocalizationDataJson : DataJsonBase<LocalizationData>
{
}

/// <summary>
/// One text in both languages.
/// </summary>
[Serializable]
public class LocalizationData
{
    public string Key;
    public string Zh;
    public string En;
}
