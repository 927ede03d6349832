/*
 * Holds an id, a name and a score as inspector fields, with a static Instance accessor.
 */
using UnityEngine;

public class TestScript : MonoBehaviour {

    private static TestScript instance;
    public string UniqueID;
    public string Name;
    public int Score;

    public static TestScript Instance
    {
        get { return instance; }
    }
}
