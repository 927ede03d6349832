/*
 * On start, copies sortingOrder and the fixed layer name onto this object's SpriteRenderer,
 * skipping both when none is attached.
 */
using UnityEngine;

public class SortingOrderScript : MonoBehaviour
{
    public const string LAYER_NAME  = "Default";
    private SpriteRenderer sprite;
    public  int sortingOrder        = 2;

	// Use this for initialization
	void Start()
    {
		sprite                      = GetComponent<SpriteRenderer>();

		if(sprite)
		{
			sprite.sortingOrder     = sortingOrder;
			sprite.sortingLayerName = LAYER_NAME;
		}
	}
}
