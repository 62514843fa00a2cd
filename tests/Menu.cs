/*
 * Each test boots the program through Play on fresh saved preferences, types the clicks a player
 * would make, then checks the printed screen, the saved preferences and the scene objects. Gold is
 * read straight from the saved "gold" preference, and most sums start from the 550 a new player
 * holds after accepting the first daily gift. Static state that outlives a test, such as purchase
 * approval, the current culture and the listener volume, is set back before the test ends.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The Menu scene's jobs, played through the host as a player would.</summary>
public class Menu
{
    /// <summary>
    /// Reads 0 when no gold has been saved yet, as GetInt does for a missing key.
    /// </summary>
    static int Gold() { return PlayerPrefs.GetInt("gold"); }

    /// <summary>
    /// The sprite the music button is expected to show when muted, taken from the GeneralSettings
    /// component on the Managers object of the current scene.
    /// </summary>
    static Sprite MusicOff() { return GameObject.Find("Managers").GetComponent<GeneralSettings>().musicOff; }

    /// <summary>
    /// Without this wrapper a store click leaves gold unchanged, as the purchase test checks; the
    /// flag is static, so the finally resets it even if the action throws, and later tests see
    /// purchases refused again.
    /// </summary>
    static void Approved(Action action)
    {
        UnityPurchasing.approvePurchases = true;
        try { action(); }
        finally { UnityPurchasing.approvePurchases = false; }
    }

    [Fact]
    public void TheProgramOpensOnTheMenuInEnglish()
    {
        string screen = Play.Start("show");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Contains("PlayText: Play\n", screen);
        Assert.Contains("MarketText: Market\n", screen);
    }

    [Fact]
    public void TheDailyGiftGivesFiftyGoldOncePerDay()
    {
        // Error output from the runs is collected here, so the test can check afterwards that no
        // FormatException was written while the saved date was read.
        var log = new StringWriter();
        Console.SetError(log);
        CultureInfo culture = CultureInfo.CurrentCulture;
        // The first run happens under German culture and the restart under US culture, so a date
        // saved as culture-specific text would fail to read back.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Assert.Contains("GiftText: Daily Gift!", Play.Start("show"));
        // A fresh player gets the 50-gold gift on top of the starting balance: 500 + 50 = 550.
        Assert.Equal(550, Gold());
        Assert.DoesNotContain("GiftText", Play.Do("click GiftOk", "show"));
        CultureInfo.CurrentCulture = new CultureInfo("en-US"); // the device's region changes
        Assert.DoesNotContain("GiftText", Play.Restart("show"));
        CultureInfo.CurrentCulture = culture;
        Assert.DoesNotContain("FormatException", log.ToString());
        Assert.Equal(550, Gold());
        // Moving the saved date two days back makes the next restart a new day; the invariant
        // culture keeps that text independent of the current culture.
        PlayerPrefs.SetString("PlayDate", Convert.ToString(DateTime.Now.AddDays(-2), CultureInfo.InvariantCulture));
        Assert.Contains("GiftText: Daily Gift!", Play.Restart("show"));
        // The second gift adds another 50: 550 + 50 = 600.
        Assert.Equal(600, Gold());
    }

    [Fact]
    public void GermanTranslatesTheMenuAndTheGame()
    {
        string menu = Play.Start("click GiftOk", "click Settings", "click German", "show");
        // 2 is the saved value the German button writes; the menu labels change at once, without
        // leaving the scene.
        Assert.Equal(2, PlayerPrefs.GetInt("Language"));
        Assert.Contains("PlayText: Spielen\n", menu);
        Assert.Contains("SlowText: SCHLEPPEND\n", menu);
        // Entering room 1 checks that the language also carries into the Game scene's labels and
        // player names.
        string game = Play.Do("click SettingsBack", "click Play", "click Room1", "show");
        Assert.Contains("SortSeqText: Sortierreinhenfolge\n", game);
        Assert.Contains("SortPairText: Paar sortieren\n", game);
        Assert.Contains("Name1: Hannah\n", game);
    }

    [Fact]
    public void MusicTurnsOffAndStaysOffAfterARestart()
    {
        try
        {
            AudioListener.volume = 1;
            Play.Start("click GiftOk", "click Music");
            Assert.Equal(0, AudioListener.volume);
            Assert.Same(MusicOff(), GameObject.Find("Music").GetComponent<Image>().sprite);
            AudioListener.volume = 1; // a new run of the program starts at full volume
            // Restart keeps the same preferences file, so the muted state must come back from
            // saved preferences, not from the volume set just above.
            Play.Restart();
            Assert.Equal(0, AudioListener.volume);
            Assert.Same(MusicOff(), GameObject.Find("Music").GetComponent<Image>().sprite);
        }
        finally { AudioListener.volume = 1; }
    }

    [Fact]
    public void SettingsSaveSpeedModeAndDifficulty()
    {
        Play.Start("click GiftOk", "click Settings");
        // Each tuple pairs a settings button with the preference key it writes and the value
        // expected; Slow, Medium and Fast share one key as 3, 2 and 1.
        var choices = new (string button, string key, int value)[] {
            ("Slow", "time", 3), ("Medium", "time", 2), ("Fast", "time", 1),
            ("Folding", "Kat", 1), ("Normal", "Kat", 0), ("Hard", "difficulty", 1), ("Easy", "difficulty", 0) };
        foreach (var choice in choices)
        {
            // Checking right after each click means a later button writing the same key cannot
            // hide an earlier wrong value.
            Play.Do("click " + choice.button);
            Assert.Equal(choice.value, PlayerPrefs.GetInt(choice.key));
        }
    }

    [Fact]
    public void ARoomTakesTheStakeAndStartsTheGame()
    {
        Play.Start("click GiftOk");
        // A leftover Player2 value is planted so the loop below shows that starting a room clears
        // the Player0 to Player3 keys.
        PlayerPrefs.SetInt("Player2", 88);
        Play.Do("click Play", "click Rounds3", "click Room2");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        // Three rounds in room 2 cost 50 each: 550 − 150 = 400, and that 150 is saved as the bet.
        Assert.Equal(550 - 3 * 50, Gold());
        Assert.Equal(new[] { 2, 150, 3, 1 }, new[] { "room", "bet", "games", "current" }.Select(PlayerPrefs.GetInt).ToArray());
        for (int i = 0; i < 4; i++)
            Assert.False(PlayerPrefs.HasKey("Player" + i));
    }

    [Fact]
    public void TooLittleGoldShowsAToastAndStaysOnTheMenu()
    {
        // Seven rounds in room 5 cost more than the 550 held, so no gold is taken and the scene
        // does not change.
        string screen = Play.Start("click GiftOk", "click Play", "click Rounds7", "click Room5", "show");
        Assert.Contains("ToastText: Not enough gold!\n", screen);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(550, Gold());
    }

    [Fact]
    public void AVideoGivesTwentyGoldAlsoAfterAGame()
    {
        Play.Start("click GiftOk", "click Play", "click WatchVideo");
        Assert.Equal(570, Gold());
        // Room 1 takes its stake, so the balance is read afresh after quitting back to the Menu,
        // and the second video must again add 20.
        Play.Do("click Room1", "click QuitButton", "click QuitYes", "wait 1");
        int before = Gold();
        Play.Do("click Play", "click WatchVideo");
        Assert.Equal(before + 20, Gold());
    }

    [Fact]
    public void TheBannerShowsUntilAdsAreRemoved()
    {
        Assert.Contains("[ad] banner shown", Play.Start("click GiftOk"));
        // After the approved purchase, a restart on the same preferences no longer shows the
        // banner.
        Approved(() => Play.Do("click Market", "click RemoveAds"));
        Assert.DoesNotContain("[ad] banner shown", Play.Restart());
    }

    [Fact]
    public void GoldIsAddedOnlyForAPaidPurchase()
    {
        // The unapproved click leaves 550; the same click approved adds 500, giving 1050.
        Play.Start("click GiftOk", "click Market", "click BuyGold1");
        Assert.Equal(550, Gold());
        Approved(() => Play.Do("click BuyGold1"));
        Assert.Equal(1050, Gold());
    }

    [Fact]
    public void TheShopLinkOpensTheStudioPage()
    {
        Assert.Contains("[open URL] https://gamestudio.example\n", Play.Start("click GiftOk", "click Market", "click Link"));
    }

    [Fact]
    public void SignInLoadsTheLeaderboardScoreAndStatisticsShowWhatIsKept()
    {
        // Restart reuses both the preference file and the play-services store file that Start
        // created, so the reported score and achievement are still there at the next sign-in.
        Play.Start();
        Social.ReportScore(1234, GPGSIds.leaderboard_total_point, _ => { });
        Social.ReportProgress(GPGSIds.achievement_finish_game_with_joker, 100, _ => { });
        Play.Restart("click GiftOk");
        // The leaderboard score comes back into the saved "exp" preference when the restart signs
        // in.
        Assert.Equal(1234, PlayerPrefs.GetInt("exp"));
        string shown = Play.Do("click Statistics", "click Achievements", "click Leaderboard");
        Assert.Contains("[achievements]\n  " + GPGSIds.achievement_finish_game_with_joker + ": 100%\n", shown);
        Assert.Contains("[leaderboard]\n  " + GPGSIds.leaderboard_total_point + ": 1234\n", shown);
    }

    [Fact]
    public void TheLoadingWidgetsAndThePlayButtonMove()
    {
        Play.Start("click GiftOk");
        string[] turning = { "RotateToRotate", "SimpleLoading", "SimpleRotate" };
        // Each value is read before the wait, so the asserts after it show that every widget
        // changed within half a second.
        float fill = GameObject.Find("LoadingBar").GetComponent<Image>().fillAmount;
        float[] angles = Array.ConvertAll(turning, name => GameObject.Find(name).transform.rotation.eulerAngles.z);
        Vector3 scale = GameObject.Find("Play").transform.localScale;
        Play.Do("wait 0.5"); // not 1: SimpleRotate turns in 72-degree steps, five a second, so 1 s is a full turn
        Assert.NotEqual(fill, GameObject.Find("LoadingBar").GetComponent<Image>().fillAmount);
        for (int i = 0; i < turning.Length; i++)
            Assert.NotEqual(angles[i], GameObject.Find(turning[i]).transform.rotation.eulerAngles.z);
        Assert.NotEqual(scale.x, GameObject.Find("Play").transform.localScale.x);
    }
}
