using UnityEngine;

/// <summary>
/// The player, moved by its Agent. While stopped, its CharacterController is off.
/// </summary>
public class Player : MonoBehaviour
{
    private static Player instance;

    public static Player Instance
    {
        get { return instance; }
    }

    public Agent Agent
    {
        get { return GetComponent<Agent>(); }
    }

    void Awake()
    {
        instance = this;
    }

    public void StopMove(bool stop)
    {
        Agent.CharacterController.enabled = !stop;
    }
}
