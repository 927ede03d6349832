/*
 * A BreakableObject that, when broken, plays its AnimBreak clip and half a second later triggers
 * the linked InteractiveObject, if any, and calls OnDone.
 */
using UnityEngine;

public class HitInteraction : BreakableObject {

    public InteractiveObject IobObject;
    void Awake()
    {
        Initialize();
    }

    public override void Break()
    {
        GetComponent<Animation>().Play(AnimBreak.name);

        if (IobObject != null)
        {
            Invoke("PerformAction", 0.5f);
        }

        Invoke("OnDone", 0.5f);
    }
    void PerformAction()
    {
        IobObject.DoInteraction();
    }
    protected override void OnDone()
    {
        base.OnDone();
    }
    void OnDrawGizmos()
    {
        Gizmos.color = Color.magenta;
        // The magenta sphere marks the object in the editor Scene view.
        Gizmos.DrawWireSphere(this.transform.position, 0.5f);
    }
}
