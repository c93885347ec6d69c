using UnityEngine;

public class StatLink : MonoBehaviour
{
    private bool didInit = false;

    public StatCollection stats;
    public string focusedStatId = string.Empty;
    public string linkedStatId = string.Empty;

    //Linear multiplier
    public float incRatio = 1.0f;
    public float decRatio = 1.0f;

    // Start is called before the first frame update
    void Start()
    {
        if (!didInit)
        {
            stats.getStatObject(focusedStatId).listener += onStatUpdate;
            didInit = true;
        }
    }

    void OnDestroy()
    {
        stats.getStatObject(focusedStatId).listener -= onStatUpdate;
    }


    //We store a few variables to track for recursive calls. If we detect weirdness, log a warning.
    private int lastUpdate = 0;
    private int recentUpdates = 0;

    void onStatUpdate(float newVal, float oldVal, ClampedFloatStat stat)
    {
        //Recursion logic
        if (Time.renderedFrameCount == lastUpdate)
        {
            recentUpdates++;
            // Counts every update in one frame. Past 1000, further updates in that frame are
            // dropped and not passed on.
            if (recentUpdates > 1000)
            {
                Debug.LogWarning("Warning: you might've made an infinite loop.");
                return;
            }
        }
        else
        {
            // The first update seen in a new frame restarts the count.
            recentUpdates = 0;
        }

        //Tracking variables for recursive calls
        lastUpdate = Time.renderedFrameCount;

        //Update the actual statistic logic
        if (oldVal > newVal)
        {
            // The difference is negative here, so a fall from 10 to 6 with decRatio 0.5 lowers the
            // linked stat by 2.
            stats.getStatObject(linkedStatId).value += (newVal - oldVal) * decRatio;
        }
        else if (oldVal < newVal)
        {
            // A rise from 4 to 7 with incRatio 2 raises it by 6. An unchanged value passes nothing
            // on.
            stats.getStatObject(linkedStatId).value += (newVal - oldVal) * incRatio;
        }
    }
}
