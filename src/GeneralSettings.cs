using UnityEngine;
using UnityEngine.UI;  //Needed to edit UI elements

public class GeneralSettings : MonoBehaviour
{

    public Button musicSprite;
    public Sprite musicOn;
    public Sprite musicOff;

    // Use this for initialization
    void Start()
    {
        // Without a saved choice the listener keeps its current volume, so the icon follows that
        // instead.
        if (PlayerPrefs.HasKey("music"))
        {
            // The stored value is only ever 0 or 1, so volume becomes fully off or fully on.
            AudioListener.volume = PlayerPrefs.GetInt("music");
        }
        UpdateMusicTile();
    }

    // Update is called once per frame
    void Update()
    {
    }

    // Updates the sprite for the given music item
    private void UpdateMusicTile()
    {
        // Anything under 0.1 counts as muted, matching the threshold used when toggling.
        if (AudioListener.volume < 0.1)
        {
            musicSprite.GetComponent<Image>().sprite = musicOff;
        }
        else
        {
            musicSprite.GetComponent<Image>().sprite = musicOn;
        }
    }

    public void changeMusicVolume()
    {
        // Toggles between 0 and 1 and saves the result so the next Start restores it.
        if (AudioListener.volume < 0.1)
        {
            AudioListener.volume = 1;
            PlayerPrefs.SetInt("music", 1);
        }
        else
        {
            AudioListener.volume = 0;
            PlayerPrefs.SetInt("music", 0);
        }
        UpdateMusicTile();
    }


}
