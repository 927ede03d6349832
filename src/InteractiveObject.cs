/*
 * Carries out one configurable reaction per DoInteraction call: play a clip, hide itself, make its
 * Rigidbody non-kinematic, or start a fire sequence. The fire sequence lights FireStrips one by
 * one, then FinalFire, then AfterFire near FinalFire's end, and finally hides BurnObjects and this
 * object. A trigger hit from a collider named "FireIgnitior" starts the fire sequence whatever
 * ActionType is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InteractiveObject : MonoBehaviour
{


    public enum Action
    {
        PlayAnimation,
        Fire,
        HideObject,
        SwitchGravity
    }
    public ParticleSystem FinalFire;
    public GameObject AfterFire;
    Animation Animation;
    public AnimationClip Anim;
    public Action ActionType = Action.Fire;
    public List<ParticleSystem> FireStrips = new List<ParticleSystem>();
    public List<GameObject> BurnObjects = new List<GameObject>();

    void Awake()
    {
        // Adds an Animation component when none exists, so PlayAnimation has a component to play
        // on.
        Animation = this.gameObject.GetComponent<Animation>();
        if (Animation == null)
        {
            Animation = this.gameObject.AddComponent<Animation>();
        }
    }
    public void DoInteraction()
    {
        switch (ActionType)
        {
            case Action.PlayAnimation:
                if (Anim != null)
                {
                    Animation.Play(Anim.name);
                    Invoke("AnimationDone", Anim.length);
                }
                break;
            case Action.Fire:
                SetFireStrip();
                break;
            case Action.HideObject:
                this.gameObject.SetActive(false);
                break;
            case Action.SwitchGravity:
                print("switch gravity");
                // Turning isKinematic off lets physics move the body from now on.
                this.GetComponent<Rigidbody>().isKinematic = false;
                break;
            default:
                break;
        }

    }
    void SetFireStrip()
    {
        if (FireStrips != null)
        {
            StartCoroutine(CatchFire());
        }
    }
    IEnumerator CatchFire()
    {
        foreach (var v in FireStrips)
        {
            v.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.1f);
        }

        if (FinalFire == null)
            InterationDone();
        else
        {
            // Timeline once the strips finish, with FinalFire.duration 5: FinalFire lights at 0.5
            // seconds, AfterFire at 4, and everything is hidden at 5.
            Invoke("BurnFinalFire", 0.5f);

            if (AfterFire != null)
            {

                Invoke("BurnAfterfire", FinalFire.duration - 1.0f);
            }
            Invoke("InterationDone", FinalFire.duration);
        }
    }
    void BurnFinalFire()
    {
        FinalFire.gameObject.SetActive(true);
    }
    void BurnAfterfire()
    {
        AfterFire.SetActive(true);
        // Sets the legacy EllipsoidParticleEmitter on AfterFire emitting once its object is
        // active.
        AfterFire.GetComponent<EllipsoidParticleEmitter>().emit = true;
    }
    void InterationDone()
    {
        if (BurnObjects.Count > 0)
        {
            foreach (var v

                in BurnObjects)
            {
                v.SetActive(false);
            }
        }
        // Deactivating this object also stops any coroutine it is still running.
        this.gameObject.SetActive(false);
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name != "FireIgnitior")
            return;

        SetFireStrip();
    }
}
