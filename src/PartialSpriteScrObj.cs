/*
 * Asset holding a parts source and a list of named states, each a list of part keys. Parts are
 * resolved through ISpritePartsSource, so the serialized source must implement that interface.
 * GetPartsForState takes the first state with the given name and yields the part for each of its
 * keys that the source holds. AddOrUpdateState replaces every state of that name, while
 * TryAddState refuses a name already present.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


[CreateAssetMenu(fileName = "PartialSpriteScrObj", menuName = "Scriptable Objects/PartialSpriteScrObj")]
public class PartialSpriteScrObj : ScriptableObject
{
    //descriptive resource
    [SerializeField] private ScriptableObject partsSource;
    /// <summary>
    /// The as cast gives null when the assigned object does not implement the interface, and every
    /// call through PartsSource then fails.
    /// </summary>
    public ISpritePartsSource PartsSource => partsSource as ISpritePartsSource;

    [ContextMenu("Force Rebuild Dictionary")]
    public void ReEnumerateParts()
    {
        PartsSource.ReEnumerateParts();
    }

    public void RebuildDictionary(bool force = false)
    {
        ReEnumerateParts();
    }

    public IEnumerable<PartialSpriteState> GetAllStates()
    {
        return states ?? Enumerable.Empty<PartialSpriteState>();
    }

    public ICollection<string> GetAllkeys()
    {
        // Copied into an array, so the result is a snapshot of the keys at call time.
        return this.PartsSource.Keys().ToArray();
    }

    [SerializeField] private List<PartialSpriteState> states = new();

    public bool HasState(string stateName) => states.Any(s => s.stateName == stateName);

    public PartialSpriteState GetState(string stateName) => states.FirstOrDefault(s => s.stateName == stateName);

    public IEnumerable<SpritePartBase> GetPartsForState(string stateName)
    {
        var state = GetState(stateName);
        if (state == null)
            yield break;

        // Example: keys [a, b, c] with b missing from the source yield parts a and c, in key
        // order.
        foreach (var k in state.stateKeys)
        {
            var part = PartsSource.GetPart(k);
            if (part != null)
                yield return part;
        }
    }

    // --- Methods ---
    public bool AddOrUpdateState(string StateName, params string[] StateKeys)
    {
        // Create or overwrite
        states.RemoveAll(s => s.stateName == StateName);
        // Removing first keeps names unique; the new state is appended, so a replaced state moves
        // to the end of the list.
        states.Add(new PartialSpriteState(StateName, StateKeys));
        return true;
    }

    public bool TryAddState(PartialSpriteState state)
    {
        if (states.Any(s => s.stateName == state.stateName))
            return false;

        states.Add(state);
        return true;
    }

    public bool TryAddState(string stateName, params string[] stateKeys)
    {
        return TryAddState(new PartialSpriteState(stateName, stateKeys));
    }
}
