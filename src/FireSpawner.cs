/*
 * Spawns a fireball at this object's position every spwanDuration seconds, starting half a second
 * after Start, and pushes each one along its own forward axis.
 */
using UnityEngine;

public class FireSpawner : MonoBehaviour
{
    public GameObject FireballPrefab;
    public float spwanDuration = 1.75f;

    void Start()
    {
        Invoke("FireSpwan", 0.5f);
    }

    private void FireSpwan()
    {
        GameObject ball = Instantiate(FireballPrefab, transform.position, new Quaternion(Random.RandomRange(0, 360), Random.RandomRange(0, 360), Random.RandomRange(0, 360), Random.RandomRange(0, 360))) as GameObject;
        if (ball != null)
            ball.GetComponent<Rigidbody>().AddForce(ball.transform.forward * 100.0f);
        else
            print("ball is null");

        // Rescheduling itself here is what keeps the spawn loop running.
        Invoke("FireSpwan", spwanDuration);
    }
}
