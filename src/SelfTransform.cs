using UnityEngine;

/// <summary>
/// Caches the object's own transform.
/// </summary>
public class SelfTransform : MonoBehaviour
{
    public Transform trans;

    protected virtual void Awake()
    {
        trans = transform;
    }
}
