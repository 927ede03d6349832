/*
 * Makes the box collider a trigger and, when the player's character controller enters it, hides an
 * optional particle object and sets the isTrigger flag on the animator found on OjecttoAnimate.
 */
using UnityEngine;

[RequireComponent (typeof (BoxCollider))]
public class TriggerObject : MonoBehaviour {
	bool PlayerEntered;
	public GameObject OjecttoAnimate;
    public GameObject Particle;
    Animator ObstacleAnimator;

	// Use this for initialization
	void Start () {
		GetComponent<BoxCollider> ().isTrigger = true;
		ObstacleAnimator = OjecttoAnimate.GetComponent<Animator> ();
		PlayerEntered = false;
	}

	void OnDrawGizmos () {
		BoxCollider boxCollider = GetComponent ("BoxCollider") as BoxCollider;
		Gizmos.color = Color.blue;
		Gizmos.DrawWireCube (boxCollider.transform.position + boxCollider.center, boxCollider.size);
	}

	void OnTriggerEnter (Collider other) {
		// Other colliders entering the box are ignored.
		if (other != Player.Instance.Agent.CharacterController)
			return;

        if(Particle != null)
            Particle.SetActive(false);

		print ("isTrigger ");
		// Set on every entry, since it comes before the PlayerEntered check.
		ObstacleAnimator.SetBool ("isTrigger", true);
		if (PlayerEntered)
			return;

		PlayerEntered = true;
	}




}
