// The Menu scene, built in code as the scene would hold it: every inspector reference set and every
// button wired to the method it calls.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the Menu scene. One "Managers" object carries the menu, daily reward, translation,
/// settings, shop, ad and acv components, and a main screen opens five hidden screens through
/// Ui.Toggle buttons. The managers exist before any widget so that buttons can bind to their
/// methods and the translation manager can be given every label it fills. One ToastManager serves
/// the menu, ads and acv. Host.Boot registers this builder as "Menu" and loads it first.
/// </summary>
static class MenuScene
{
    public static void Build()
    {
        GameObject prefabs = Ui.Hidden("Prefabs", null);
        GameObject canvas = Ui.Canvas();
        var managers = new GameObject("Managers");
        // The toast prefab sits under the inactive Prefabs root, and toasts appear on the canvas.
        ToastManager toasts = Ui.Toasts(managers, canvas, prefabs);
        var menu = managers.AddComponent<MenuManager>();
        var daily = managers.AddComponent<DailyReward>();
        var translation = managers.AddComponent<TranslationManager>();
        var settings = managers.AddComponent<GeneralSettings>();
        var shop = managers.AddComponent<ShopManager>();
        var ads = managers.AddComponent<AdManager>();
        var acv = managers.AddComponent<acvManager>();
        menu.toast = toasts;
        ads.toast = toasts;
        acv.toast = toasts;

        // Main screen
        GameObject main = Ui.Node("MainScreen", canvas, 0, 0, 1920, 1080);
        Ui.Label("GoldLabel", main, "GOLD", 600, 480);
        menu.gold = Ui.Label("Gold", main, "", 760, 480);
        // The screens start hidden and are made before the main buttons that toggle them, since
        // each Toggle captures its panel. As later canvas siblings than MainScreen, they draw
        // above it.
        GameObject setBetScreen = Ui.Hidden("SetBetScreen", canvas, 0, 0, 1600, 900);
        GameObject shopScreen = Ui.Hidden("ShopScreen", canvas, 0, 0, 1600, 900);
        GameObject statsScreen = Ui.Hidden("StatsScreen", canvas, 0, 0, 1600, 900);
        GameObject settingsScreen = Ui.Hidden("SettingsScreen", canvas, 0, 0, 1600, 900);
        GameObject informationScreen = Ui.Hidden("InformationScreen", canvas, 0, 0, 1600, 900);
        // Toggle with true opens a screen, and each "Back" toggle on that screen passes false to
        // close it.
        Button play = Ui.Toggle("Play", main, "", 0, 0, setBetScreen, true);
        // Shrink gets a 0.95 to 1.05 scale range and speed 0.1.
        Shrink pulse = play.gameObject.AddComponent<Shrink>();
        pulse.minScale = new Vector3(0.95f, 0.95f, 1);
        pulse.maxScale = new Vector3(1.05f, 1.05f, 1);
        pulse.speed = 0.1f;
        translation.play = Ui.LabelOf(play);
        translation.market = Ui.LabelOf(Ui.Toggle("Market", main, "", -300, -200, shopScreen, true));
        translation.statistics = Ui.LabelOf(Ui.Toggle("Statistics", main, "", 300, -200, statsScreen, true));
        Ui.Toggle("Settings", main, "", -860, 480, settingsScreen, true);
        Ui.Toggle("Information", main, "", -860, 380, informationScreen, true);
        Button music = Ui.Button("Music", main, "", -860, 280, settings.changeMusicVolume);
        settings.musicSprite = music;
        settings.musicOn = Ui.Blank;
        // musicOn is the shared blank and musicOff a separate placeholder, so the two sprites stay
        // distinct objects.
        settings.musicOff = Ui.Placeholder();

        // Set bet: five rooms, the rounds and the reward video
        menu.setBetScreen = setBetScreen;
        translation.setBet = Ui.Label("SetBetTitle", setBetScreen, "", 0, 400);
        // There are six room texts: the five room buttons, plus the video button's label at index
        // 5.
        translation.room = new Text[6];
        translation.bet = new Text[5];
        translation.win = new Text[5];
        menu.stake = new Text[5];
        menu.prize = new Text[5];
        for (int i = 0; i < 5; i++)
        {
            // room is copied per iteration, so Room1 to Room5 call playRoom(1) to playRoom(5).
            // They sit at x -600, -300, 0, 300 and 600.
            int room = i + 1;
            Button button = Ui.Button("Room" + room, setBetScreen, "", -600 + 300 * i, 150, () => menu.playRoom(room));
            translation.room[i] = Ui.LabelOf(button);
            // These four labels are added after the button's own label, so LabelOf still returns
            // child 0, the room name.
            translation.bet[i] = Ui.Label("Room" + room + "Bet", button.gameObject, "", 0, -60);
            menu.stake[i] = Ui.Label("Room" + room + "Stake", button.gameObject, "", 0, -100);
            translation.win[i] = Ui.Label("Room" + room + "Win", button.gameObject, "", 0, -140);
            menu.prize[i] = Ui.Label("Room" + room + "Prize", button.gameObject, "", 0, -180);
        }
        translation.rounds = Ui.Label("RoundsTitle", setBetScreen, "", -400, -150);
        menu.roundCount = Ui.Label("RoundCount", setBetScreen, "", -250, -150);
        // Round buttons at x -100, 50, 200 and 350 call setRounds with 1, 3, 5 or 7.
        int[] roundChoices = { 1, 3, 5, 7 };
        for (int i = 0; i < roundChoices.Length; i++)
        {
            int games = roundChoices[i];
            Ui.Button("Rounds" + games, setBetScreen, games.ToString(), -100 + 150 * i, -150, () => menu.setRounds(games));
        }
        Button video = Ui.Button("WatchVideo", setBetScreen, "", 0, -320, ads.showAd);
        translation.room[5] = Ui.LabelOf(video);
        translation.watchVideo = new Text[] { Ui.Label("WatchVideoFor", video.gameObject, "", 0, -40), Ui.Label("WatchVideoGold", video.gameObject, "", 0, -80) };
        Ui.Toggle("SetBetBack", setBetScreen, "<", -740, 400, setBetScreen, false);

        // Settings: speed, mode, difficulty and language
        translation.gameSpeed = Ui.Label("GameSpeedTitle", settingsScreen, "", -500, 300);
        // A slower speed passes a larger number: Slow 3, Medium 2, Fast 1.
        translation.slow = Ui.LabelOf(Ui.Button("Slow", settingsScreen, "", -200, 300, () => menu.setSpeed(3)));
        translation.medium = Ui.LabelOf(Ui.Button("Medium", settingsScreen, "", 0, 300, () => menu.setSpeed(2)));
        translation.fast = Ui.LabelOf(Ui.Button("Fast", settingsScreen, "", 200, 300, () => menu.setSpeed(1)));
        translation.gameMode = Ui.Label("GameModeTitle", settingsScreen, "", -500, 150);
        translation.normal = Ui.LabelOf(Ui.Button("Normal", settingsScreen, "", -200, 150, () => menu.setMode(0)));
        translation.folding = Ui.LabelOf(Ui.Button("Folding", settingsScreen, "", 0, 150, () => menu.setMode(1)));
        translation.gameeasy = Ui.LabelOf(Ui.Button("Easy", settingsScreen, "", -200, 0, () => menu.setDifficulty(0)));
        translation.gamehard = Ui.LabelOf(Ui.Button("Hard", settingsScreen, "", 0, 0, () => menu.setDifficulty(1)));
        translation.language = Ui.Label("LanguageTitle", settingsScreen, "", -500, -150);
        string[] languages = { "English", "Turkish", "German", "Arabic" };
        for (int i = 0; i < languages.Length; i++)
        {
            int language = i;
            // The language buttons pass indexes 0 to 3 in the order of the languages array.
            Ui.Button(languages[i], settingsScreen, languages[i], -200 + 200 * i, -150, () => translation.setLanguage(language));
        }
        Ui.Toggle("SettingsBack", settingsScreen, "<", -740, 400, settingsScreen, false);

        // Statistics, shop and information
        translation.acv = Ui.LabelOf(Ui.Button("Achievements", statsScreen, "", -200, 0, acv.showACV));
        translation.lead = Ui.LabelOf(Ui.Button("Leaderboard", statsScreen, "", 200, 0, acv.showLEADS));
        Ui.Toggle("StatsBack", statsScreen, "<", -740, 400, statsScreen, false);
        translation.buy = new Text[4];
        for (int i = 0; i < 4; i++)
        {
            // Packs 1 to 4 sit at x -600, -200, 200 and 600.
            int pack = i + 1;
            translation.buy[i] = Ui.LabelOf(Ui.Button("BuyGold" + pack, shopScreen, "", -600 + 400 * i, 100, () => shop.BuyGold(pack)));
        }
        translation.removeAds = Ui.LabelOf(Ui.Button("RemoveAds", shopScreen, "", 0, -150, shop.BuyRemoveAds));
        Ui.Button("Link", shopScreen, "gamestudio.example", 0, -350, () => shop.openURL("https://gamestudio.example"));
        Ui.Toggle("ShopBack", shopScreen, "<", -740, 400, shopScreen, false);
        // The information text uses font size 20 instead of the default 30.
        translation.information = Ui.Label("InformationText", informationScreen, "", 0, 100, 20);
        translation.ok = Ui.LabelOf(Ui.Toggle("InformationOk", informationScreen, "", 0, -380, informationScreen, false));

        // Daily gift, kept on top of the other screens
        GameObject gift = Ui.Hidden("GiftScreen", canvas, 0, 0, 800, 500);
        gift.AddComponent<LastSibling>();
        // The gift screen starts hidden, and DailyReward gets it as its screen.
        daily.screen = gift;
        translation.daily = Ui.Label("GiftText", gift, "", 0, 60);
        translation.ok2 = Ui.LabelOf(Ui.Button("GiftOk", gift, "", 0, -160, daily.closeGiftScreen));

        // Loading and decoration widgets
        GameObject loading = Ui.Node("Loading", canvas, 700, -450, 400, 100);
        // Each loading widget is a placeholder picture with its animation component and speed set.
        Ui.Picture("LoadingBar", loading, -150, 0, 100, 20).gameObject.AddComponent<loadingbar>().speed = 0.5f;
        Ui.Picture("LoadingColorful", loading, -50, 0, 100, 20).gameObject.AddComponent<loadingcolorful>().speed = 0.25f;
        Ui.Picture("RotateToRotate", loading, 50, 0, 50, 50).gameObject.AddComponent<rotatetotate>();
        Ui.Picture("SimpleLoading", loading, 100, 0, 50, 50).gameObject.AddComponent<SimpleLoading>();
        Ui.Picture("SimpleRotate", loading, 150, 0, 50, 50).gameObject.AddComponent<simplerotate>().rotateSpeed = 5;
    }
}
