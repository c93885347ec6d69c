using System;
using UnityEngine;

/// <summary>
/// A float stat held between a lower and an upper bound, found by a StatCollection on the same
/// GameObject under its id.
/// </summary>
public class ClampedFloatStat : MonoBehaviour
{
    public delegate void ClampedFloatUpdated(float newVal, float oldVal, ClampedFloatStat stat);

    /// <summary>
    /// Told of every set, with the clamped new value and the value before it.
    /// </summary>
    public event ClampedFloatUpdated listener;

    /// <summary>
    /// inspector input: the id under which the collection serves this stat
    /// </summary>
    public string id = "no id provided";
    public float lowerBound = 0.0f;
    public float upperBound = 100.0f;

    /// <summary>
    /// inspector input: the starting value
    /// </summary>
    [SerializeField]
    private float currentValue;

    public float value
    {
        get { return currentValue; }
        set
        {
            float oldVal = currentValue;
            currentValue = Math.Min(Math.Max(value, lowerBound), upperBound);
            listener?.Invoke(currentValue, oldVal, this);
        }
    }
}
