/*
 * Picks the player's diffuse and transparent outfit materials on the required Agent from the dress
 * index saved under "CurrentDress" in PlayerPrefs. It applies them on Awake, again on each
 * OnEnable, and on the next Update after isDressChanged is set, which it then clears.
 */
using UnityEngine;

[RequireComponent(typeof(Agent))]
public class PlayerCustomization : MonoBehaviour
{
    public Material BlueOutfit;
    public Material TransperentBlueOutfit;
    public Material YellowOutfit;
    public Material TransperentYellowOutfit;
    public Material GreenOutfit;
    public Material TransperentGreenOutfit;
    public Material RedOutfit;
    public Material TransperentRedOutfit;
    public Material WhiteOutfit;
    public Material TransperentWhiteOutfit;

    public bool isDressChanged = false;
    Agent player;
    void Awake()
    {
        player = this.GetComponent<Agent>();
        // On first run the key is created as 0, so later reads and OnEnable get the blue outfit.
        if (!PlayerPrefs.HasKey("CurrentDress"))
        {
            PlayerPrefs.SetInt("CurrentDress", 0);
            SetDress(0);

        }
        else
        {
            int dress = PlayerPrefs.GetInt("CurrentDress");
            // Only indexes 0 to 4 change materials; any other stored value leaves the Agent's
            // materials as they were.
            if (dress == 0)
            {

                SetDress(0);
            }
            else if (dress == 1)
            {
                SetDress(1);
            }
            else if (dress == 2)
            {
                SetDress(2);
            }
            else if (dress == 3)
            {
                SetDress(3);
            }
            else if (dress == 4)
            {
                SetDress(4);
            }
        }
    }

    void OnEnable()
    {
        // Awake runs before OnEnable, so player is already assigned here; on the first activation
        // the dress is applied twice.
        SetDress(PlayerPrefs.GetInt("CurrentDress"));
    }
    void Update()
    {

        if (isDressChanged)
        {
            SetDress(PlayerPrefs.GetInt("CurrentDress"));
            isDressChanged = false;
        }
    }

    void SetDress(int dress)
    {
        // Index map: 0 blue, 1 yellow, 2 green, 3 red, 4 white.
        if (dress == 0)
        {
            player.DiffuseMaterial = BlueOutfit;
            player.TransparentMaterial = TransperentBlueOutfit;
        }
        else if (dress == 1)
        {
            player.DiffuseMaterial = YellowOutfit;
            player.TransparentMaterial = TransperentYellowOutfit;
        }
        else if (dress == 2)
        {
            player.DiffuseMaterial = GreenOutfit;
            player.TransparentMaterial = TransperentGreenOutfit;
        }
        else if (dress == 3)
        {
            player.DiffuseMaterial = RedOutfit;
            player.TransparentMaterial = TransperentRedOutfit;
        }
        else if (dress == 4)
        {
            player.DiffuseMaterial = WhiteOutfit;
            player.TransparentMaterial = TransperentWhiteOutfit;
        }
    }
}
