using UnityEngine;

/// <summary>
/// An object that a hit breaks. Initialize takes the break clip from the object's Animation.
/// </summary>
public class BreakableObject : MonoBehaviour
{
    protected AnimationClip AnimBreak;

    protected void Initialize()
    {
        AnimBreak = GetComponent<Animation>().clip;
    }

    /// <summary>
    /// Called by a hit. With nothing else to do, the object is done at once.
    /// </summary>
    public virtual void Break()
    {
        OnDone();
    }

    /// <summary>
    /// The broken object leaves play.
    /// </summary>
    protected virtual void OnDone()
    {
        Destroy(gameObject);
    }
}
