/*
 * Works out from saved PlayerPrefs entries whether one outfit is for sale, owned or currently
 * worn. Each outfit's ownership is stored as a "true" or "false" string under "dress" plus its
 * number, and the worn outfit as the integer "CurrentDress". Awake sets the status once at load,
 * and RefreshItem recomputes it later and also moves the outfit matching "PreviousDress" back to
 * owned.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour
{
    public enum ButtonStatus
    {
        AvliableToBuy = 0,
        InStock = 1,
        Applied = 2,
    }
    public Button buyButton;
    public Button applyButton;
    public int DressNumber;
    public ButtonStatus buttonStatus = ButtonStatus.Applied;

    private string DressName = string.Empty;
    void Awake()
    {
        DressName = "dress" + DressNumber;

        // Outfit 0 is marked as owned on every load, whatever was saved before.
        if (DressNumber == 0)
        {
            PlayerPrefs.SetString(DressName, "true");
        }

        // An outfit with no saved entry is stored as not owned, and is offered for sale.
        if (!PlayerPrefs.HasKey(DressName))
        {
            PlayerPrefs.SetString(DressName, "false");
            buttonStatus = ButtonStatus.AvliableToBuy;
            return;
        }
        else
        {
            string s = PlayerPrefs.GetString(DressName);
            if (s == "true")
            {
                // With no worn outfit saved, 0 becomes the worn one, and this branch leaves the
                // status at its default of Applied.
                if(!PlayerPrefs.HasKey("CurrentDress"))
                {
                    PlayerPrefs.SetInt("CurrentDress", 0);
                }
                else
                {
                    if(PlayerPrefs.GetInt("CurrentDress")==DressNumber)
                    {
                        buttonStatus = ButtonStatus.Applied;
                        print("Applied on "+DressName);
                    }
                    else
                    {
                        buttonStatus = ButtonStatus.InStock;
                    }
                }
            }
            else
            {
                buttonStatus = ButtonStatus.AvliableToBuy;
            }
        }
    }
    public void RefreshItem()
    {
        string s = PlayerPrefs.GetString(DressName);
        print("Storedvalue of "+DressName+"{} is : "+s);

        if (s == "true")
        {

          if(!PlayerPrefs.HasKey("CurrentDress"))
            {
                PlayerPrefs.SetInt("CurrentDress",0);
            }
          if(PlayerPrefs.GetInt("CurrentDress") == DressNumber)
            {
                buttonStatus = ButtonStatus.Applied;
            }
          else
            {
                buttonStatus = ButtonStatus.InStock;
            }
            if (!PlayerPrefs.HasKey("PreviousDress"))
            {
                PlayerPrefs.SetInt("PreviousDress",-1);
            }
            else
            {
                // This check runs last, so a match here shows the outfit as owned even when
                // CurrentDress also names it; for example, with both keys set to 3, outfit 3 ends
                // as InStock.
                if(PlayerPrefs.GetInt("PreviousDress")==DressNumber)
                {
                    buttonStatus = ButtonStatus.InStock;
                }
            }
        }
        else
        {
            buttonStatus = ButtonStatus.AvliableToBuy;
        }
    }
}
