/*
 * Lights a chain of particle strips when DoInteraction runs or a collider named "FireIgnitior"
 * enters the trigger. It then lights FinalFire and, near the end of FinalFire's duration, passes
 * the interaction on to each box in Boxes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireStrip : MonoBehaviour
{
    public ParticleSystem FinalFire;
    public List<ParticleSystem> FireStrips = new List<ParticleSystem>();
    public List<BoxCrush> Boxes = new List<BoxCrush>();

    public void DoInteraction()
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
            // Each strip lights 0.1 seconds after the previous one, so four strips take 0.4
            // seconds before the code below runs.
            yield return new WaitForSeconds(0.1f);
        }

        if (FinalFire == null)
            InterationDone();
        else
        {
            Invoke("BurnFinalFire", 0.5f);

            if (Boxes != null)
            {

                // With FinalFire.duration 5, the boxes are triggered at 4 seconds, one second
                // before that duration ends.
                Invoke("BurnAfterfire", FinalFire.duration - 1.0f);
            }
            else
            {
                Invoke("InterationDone", FinalFire.duration);
            }
        }
    }

    void BurnFinalFire()
    {
        FinalFire.gameObject.SetActive(true);
    }
    void InterationDone()
    {
        this.gameObject.SetActive(false);
    }
    void BurnAfterfire()
    {
        foreach (var BOX in Boxes)
        {
            BOX.DoInteraction();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name != "FireIgnitior")
            return;

        DoInteraction();
    }
}
