using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Base of the components that throw `bang` events.
/// </summary>
public abstract class Banger : MonoBehaviour
{
    /// <summary>
    /// inspector input: what a `bang` calls
    /// </summary>
    public UnityEvent bangListener = new UnityEvent();
}
