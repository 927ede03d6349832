/*
 * Swaps the intact box for a broken one on interaction, plays its animation and particles, then
 * destroys it.
 */
using UnityEngine;

public class BoxCrush : MonoBehaviour
{
	public Animator anim;
	public GameObject CompleteBox;
	public GameObject DestroyBox;
	public ParticleSystem DestroyParticle;
	void Start ()
	{
		CompleteBox.SetActive(true);
		DestroyBox.SetActive(false);
		DestroyParticle.gameObject.SetActive(false);
	}

	public void DoInteraction()
	{
		CompleteBox.SetActive(false);
		DestroyBox.SetActive(true);
		anim.SetTrigger("Bang");
		DestroyParticle.gameObject.SetActive(true);
		// Removal waits two seconds so the break can play.
		Destroy(gameObject,2f);
	}
	void Update ()
	{
		
	}
}
