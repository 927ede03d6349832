/*
 * Drives this object's Animator; Restart clears isTrigger and fires the Reset trigger.
 */
using UnityEngine;

public class FallingItems : MonoBehaviour
{
    Animator anim;

    void Start()
    {
        anim = GetComponent<Animator>();
    }
    void Update()
    {

    }
    
    /// <summary>
    /// Call only after Start has cached anim.
    /// </summary>
    public void Restart()
    {
        anim.SetBool("isTrigger", false);
        anim.SetTrigger("Reset");
    }
}
