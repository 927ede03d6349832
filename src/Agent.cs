using UnityEngine;

/// <summary>
/// The player's body. Setting DiffuseMaterial dresses it: it is its renderer's material.
/// </summary>
public class Agent : MonoBehaviour
{
    public Material TransparentMaterial;

    public Material DiffuseMaterial
    {
        get { return GetComponent<Renderer>().material; }
        set { GetComponent<Renderer>().material = value; }
    }

    public CharacterController CharacterController
    {
        get { return GetComponent<CharacterController>(); }
    }
}
