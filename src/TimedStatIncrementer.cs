using UnityEngine;

/// <summary>
/// Simple class to increment provided ClampedFloatStats hosted by a StatCollection.
/// </summary>
public class TimedStatIncrementer : MonoBehaviour
{
    public StatCollection stats;
    public string statToIncrement;
    private ClampedFloatStat stat;
    /// <summary>
    /// Negative rates decrease the stat; e.g. rate 2 over 0.5 s adds 1.
    /// </summary>
    public float rate = 1.0f; // incrementer per second    

    private void Start () {
        // Cached once, so the stat must exist when Start runs.
        stat = stats.getStatObject(statToIncrement);
    }
    void Update () { stat.value += (Time.deltaTime * rate); }
}
