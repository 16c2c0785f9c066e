using System;

/// <summary>
/// A table as JsonUtility reads it: {"Data":[...]}.
/// </summary>
[Serializable]
public class DataJsonBase<T>
{
    public T[] Data;
}
