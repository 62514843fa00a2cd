using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Shows the gift screen and adds 50 gold at most once per 24 hours, measured from the last gift.
/// </summary>
public class DailyReward : MonoBehaviour {

    public GameObject screen;

    private DateTime oldDate;
    private DateTime newDate;


	// Use this for initialization
	void Start () {
        dayCheck();

    }
	
	// Update is called once per frame
	void Update () {
		
	}


    public void dayCheck()
    {
        newDate = DateTime.Now;

        if (!PlayerPrefs.HasKey("PlayDate"))
        {
            saveNewDate();
            giveGift();
        }
        else
        {
            string storedDate = PlayerPrefs.GetString("PlayDate");
            // The date is written and read in the invariant culture, so a change of the device's
            // language or region still reads it back.
            oldDate = Convert.ToDateTime(storedDate, CultureInfo.InvariantCulture);

            Debug.Log("LastDay: " + oldDate);

            Debug.Log("CurrDay: " + newDate);


            // Days counts whole elapsed days, not calendar days, so 23:00 to 08:00 the next day
            // gives 0 and no gift.
            int differenceInDates = newDate.Subtract(oldDate).Days;

            if (differenceInDates >= 1)
            {
                saveNewDate();
                giveGift();
            }
        }
    }

    public void saveNewDate()
    {
        string currentDate = Convert.ToString(newDate, CultureInfo.InvariantCulture);

        PlayerPrefs.SetString("PlayDate", currentDate);
    }

    public void giveGift()
    {
        screen.SetActive(true);
        // The screen still opens when "gold" has never been set, but no coins are added then.
        if (PlayerPrefs.HasKey("gold"))
        {
           int value = PlayerPrefs.GetInt("gold");
           value += 50;
          PlayerPrefs.SetInt("gold",value);
        }
    }

    public void closeGiftScreen()
    {
        screen.SetActive(false);
    }
}
