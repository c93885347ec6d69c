using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

/* 
    Upon making a change at a stat, change to the given scene
*/

public class StatChangeScene : MonoBehaviour
{
    private bool didInit = false;

    public StatCollection stats;

    public string focusedStatId = string.Empty;

    public float threshold;

    //Does <= or >= threshold trigger the effect?
    [Tooltip("Whether to fire on <= threshold (T) -- otherwise (F), fire on >= threshold")]
    public bool positiveBounds = true;

    //What scene to transition to
    public string sceneToLoad;

    public string id = "no id provided";
    public string message = "no message provided";


    // Start is called before the first frame update
    void Start()
    {
        if (!didInit)
        {
            // Subscribed only once; OnDestroy unsubscribes.
            stats.getStatObject(focusedStatId).listener += onStatUpdate;
            didInit = true;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        stats.getStatObject(focusedStatId).listener -= onStatUpdate;
    }

    void onStatUpdate(float newVal, float oldVal, ClampedFloatStat stat)
    {
        // Fires on every update that lands beyond the limit, not only the first crossing. A value
        // exactly equal to threshold fires in either mode.
        if (positiveBounds)
        {
            if (newVal <= threshold)
                triggerEnd();
        }
        else
        {
            if (newVal >= threshold)
                triggerEnd();
        }
    }

    void triggerEnd()
    {
        SceneManager.LoadScene(sceneToLoad);
    }
}
