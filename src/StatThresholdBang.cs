using UnityEngine;
using UnityEngine.Events;
/// <summary>
/// This class produces `bang` events when the specified stat reaches the specified threshold.
/// </summary>
public class StatThresholdBang : Banger
{
    /// <summary>
    /// inspector input: the stat collection that contains the statistic we care about
    /// </summary>
    public StatCollection stats;


    /// <summary>
    /// inspector input: the id of the stat this instance focuses upon
    /// </summary>
    public string focusedStatId = string.Empty;  // notice this must be serialized

    /// <summary>
    /// inspector input: whether `bang` is thrown when the stat is at or below the threshold (otherwise at or above)
    /// </summary>
    [Tooltip("Whether to fire on <= threshold (T) -- otherwise (F), fire on >= threshold")]
    public bool positiveBounds = true;

    /// <summary>
    /// inspector input: the value the stat needs to reach before `bang` is thrown (inclusive) 
    /// </summary>
    public float threshold;

    /// <summary>
    /// inspector input: minimum time that must elapse between subsequent `bang` calls
    /// </summary>
    public float cooldown;

    private float cooldownRemaining;


    private bool didInit;

    private bool inThreshold;
    private bool bangIsPending;

    private void Start () {
        if (didInit == false) {
            // Subscribing in Start lets the collection finish Awake first; getStatObject still
            // initialises it on demand if not.
            stats.getStatObject(focusedStatId).listener += onStatUpdate;
            didInit = true;
        }
    }
    private void Update () {
        // Keeps going negative while idle, so the first crossing after a long quiet spell fires on
        // the next frame.
        cooldownRemaining -= Time.deltaTime;
        // A crossing during cooldown is held, not dropped; it fires when the cooldown ends unless
        // the stat leaves the threshold first.
        if (bangIsPending && cooldownRemaining <= 0.0f) {
            bangListener?.Invoke();
            cooldownRemaining = cooldown;
            bangIsPending = false;
        }
    }
    private void OnDestroy () {
        stats.getStatObject(focusedStatId).listener -= onStatUpdate;
    }

    private void onStatUpdate (float newVal, float oldVal, ClampedFloatStat stat) {
        bool isAtThreshold;
        if (positiveBounds) {
            isAtThreshold = (newVal <= threshold);
        }
        else {
            isAtThreshold = (newVal >= threshold);
        }
        // Fires only on entry: staying inside the threshold across updates does not queue another
        // bang.
        if (isAtThreshold) {
            // we just reached the threshold
            if (inThreshold == false) {
                bangIsPending = true;
            }
        }
        else {
            // Leaving the threshold cancels a bang still waiting on cooldown.
            bangIsPending = false;
        }
        inThreshold = isAtThreshold;
    }
}
