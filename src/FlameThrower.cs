/*
 * Switches Fire on and off every ToggleDuration seconds, starting on, and flips its audio between
 * playing and stopped at each toggle.
 */
using UnityEngine;

public class FlameThrower : MonoBehaviour {
     public GameObject Fire;
     public AudioSource audioSource;
     public float ToggleDuration = 3.0f;

    // Use this for initialization
    void Start ()
    {
        Fire.SetActive(true);
        // Play is skipped when no clip is assigned, here and in FlameToggle.
        if (audioSource.clip != null)
        {
            audioSource.Play();
        }
        Invoke("FlameToggle", ToggleDuration);
    }
	
    void FlameToggle()
    {
        

        Fire.SetActive(!Fire.activeSelf);
        if (audioSource.isPlaying)
        {
            audioSource.Stop();
        }
        else
        {
            if (audioSource.clip != null)
            {
                audioSource.Play();
            }
        }

        Invoke("FlameToggle", ToggleDuration);
    }

}
