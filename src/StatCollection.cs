using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Aggregates stats into collections that may be queried lazily as-needed.
/// </summary>
public class StatCollection : MonoBehaviour
{
    /// <summary>
    /// Static and shared by all instances, so ids must be unique across every loaded collection; a
    /// duplicate id keeps the first registrant.
    /// </summary>
    public static Dictionary<string, StatCollection> collections = new Dictionary<string, StatCollection>();
    /// <summary>
    /// inspector: input: the id at which this collection will be registered.
    /// </summary>
    public string collectionId = "no_id_specified";
    private ClampedFloatStat[] stats;
    private Dictionary<string, ClampedFloatStat> statsByName;
    private bool didInit;
    private bool didRegister;

    private void Awake()
    {
        init();
    }
    private void Update()
    { }

    /// <summary>
    /// Safe to call repeatedly: other components may call getStatObject before this object's Awake,
    /// so setup runs on first use. A duplicate stat id makes Add throw.
    /// </summary>
    void init()
    {
        if (didInit == false)
        {
            stats = GetComponents<ClampedFloatStat>();
            statsByName = new Dictionary<string, ClampedFloatStat>();
            foreach (ClampedFloatStat stat in stats)
            {
                statsByName.Add(stat.id, stat);
            }
            if (!collections.ContainsKey(collectionId))
            {
                collections.Add(collectionId, this);
            }
            else
            {
                Debug.LogWarningFormat("Warning: stat-collection with id {0} has already been registered. Collection with duplicate id has been denied registration", collectionId);
            }
        }
        didInit = true;
    }

    public ClampedFloatStat getStatObject(string name)
    {
        init();
        // Throws KeyNotFoundException for an unknown name rather than returning null.
        return statsByName[name];
    }

    private void OnDestroy()
    {
        //remove myself from the collections dictionary if I have been
        //authoratively registered thereupon
        if (collections.ContainsValue(this))
        {
            // Only the registered instance removes the entry, so destroying a rejected duplicate
            // leaves the original registered.
            collections.Remove(collectionId);
        }
    }
}
