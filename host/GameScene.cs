// The Game scene, built in code as the scene would hold it: the prefabs, the board, the rack, the
// piles and the bank, every GameManager reference and every button a player uses. Positions are
// canvas-local (the canvas is centred on the 1920 by 1080 screen).
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the Game scene under a fresh canvas and hands each piece to a new GameManager and
/// IngameTranslationManager, as an inspector would. The tile, tile holder and line prefabs hang
/// under the inactive "Prefabs" root, so they stay out of the live scene. The board, rack, piles,
/// bank, labels and buttons are canvas children at canvas-local positions. The manager and
/// translation objects are made first, because buttons bind to manager methods and translation
/// fields take each button's child-0 label. Host registers Build as "Game" and finds the manager by
/// its "manager" tag.
/// </summary>
static class GameScene
{
    public static void Build()
    {
        // Ui.Hidden with a null parent makes an inactive root, so the prefabs under it take no
        // part in the scene.
        GameObject prefabs = Ui.Hidden("Prefabs", null);
        GameObject canvas = Ui.Canvas();
        var translation = new GameObject("Translation").AddComponent<IngameTranslationManager>();
        var managerObject = new GameObject("GameManager");
        // Host.Manager finds the GameManager by this tag, so every hand, pile, bank and board
        // lookup in the text host depends on it.
        managerObject.tag = "manager";
        var manager = managerObject.AddComponent<GameManager>();
        manager.audioSource = managerObject.AddComponent<AudioSource>();
        manager.translation = translation;
        manager.canvas = canvas;
        // The toast prefab goes under the inactive prefabs node and toasts appear on the canvas.
        // The AdManager below reuses this same ToastManager.
        manager.toastManager = Ui.Toasts(new GameObject("Toasts"), canvas, prefabs);
        manager.adManager = new GameObject("AdManager").AddComponent<AdManager>();
        manager.adManager.toast = manager.toastManager;
        manager.tileDrop = new AudioClip();
        manager.newSound = new[] { new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip() };
        manager.stones = new Texture2D(910, 500);
        // Host.Show marks a rack tile with "+" only when its Image colour equals this value
        // exactly.
        manager.highLightColor = new Color(0.6f, 1f, 0.6f);
        // Ui.Placeholder builds a sprite of its own, so it is a different object from the shared
        // Ui.Blank and a reference comparison can tell the two apart.
        manager.blue = Ui.Placeholder();

        // Prefabs: the tile, the tile holder and the board line
        Image tile = Ui.Picture("Tile", prefabs, 0, 0, 100, 137);
        tile.gameObject.AddComponent<TileScript>().white = Ui.Blank;
        // The collider matches the 100 by 137 picture so a press anywhere on the tile hits it.
        // Host.Place scales this size by 1.5 (150 by 205.5) to estimate the held tile when aiming
        // a board drop.
        tile.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(100, 137);
        // The glow is 5 units larger on every side than the tile and starts inactive.
        Ui.Picture("JokerGlow", tile.gameObject, 0, 0, 110, 147).gameObject.SetActive(false);
        manager.tilePrefab = tile.gameObject;
        var holder = new GameObject("TileHolder");
        holder.transform.SetParent(prefabs.transform, false);
        // The holder works in scaled unit space: its 1 by 1 pictures become 37.6 by 51, and its
        // 0.93 by 0.98 collider covers about 35 by 50.
        holder.transform.localScale = new Vector3(37.6f, 51, 1);
        holder.AddComponent<TileHolder>();
        holder.AddComponent<BoxCollider2D>().size = new Vector2(0.93f, 0.98f);
        // The holder's image is disabled and its highlight child is inactive, so an empty slot
        // shows nothing until the code turns one of them on.
        Ui.Picture("HolderImage", holder, 0, 0, 1, 1).enabled = false;
        Ui.Picture("Highlight", holder, 0, 0, 1, 1).gameObject.SetActive(false);
        manager.tileHolderPrefab = holder;
        var line = new GameObject("Line");
        line.transform.SetParent(prefabs.transform, false);
        // The line prefab gets the same holder object that the manager receives below.
        line.AddComponent<LineBoard>().tileHolderPrefab = holder;
        manager.linePrefab = line;

        // The camera with the magnifier that follows a dragged tile over the board
        var cameraObject = new GameObject("Main Camera");
        cameraObject.tag = "MainCamera";
        manager.mainCam = cameraObject.AddComponent<Camera>();
        var zoom = cameraObject.AddComponent<Zoom>();
        zoom._camera = manager.mainCam;
        zoom.canvas = canvas.GetComponent<Canvas>();

        // The board, unzoomed as GameManager.Zoom sets it back
        GameObject grid = Ui.Node("Grid", canvas, -80, 156, 1150, 580);
        // At scale 1.2 by 1.1, the 1150 by 580 collider spans 1380 by 638 canvas units.
        grid.transform.localScale = new Vector3(1.2f, 1.1f, 1);
        grid.AddComponent<BoxCollider2D>().size = new Vector2(1150, 580);
        manager.grid = grid;
        // The list starts empty. Host.Place and Host.Show index it by line number.
        manager.line = new System.Collections.Generic.List<GameObject>();
        zoom.grid = grid;

        // The rack: its first row above 11% of the screen height, its second below
        manager.playerHandBoard = Ui.Node("PlayerHandBoard", canvas, 0, -390, 1500, 320);
        manager.playerHandBoard.AddComponent<PlayerHandBoard>();
        manager.glow = Ui.Picture("Glow", canvas, 0, -390, 1560, 340);
        // The Player objects are roots with no canvas position. In Host, seat 0's rack
        // (handTileHolder[0]) is the player's rack.
        manager.player = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            manager.player[i] = new GameObject("Player" + i);
            manager.player[i].AddComponent<Player>();
        }

        // Discard piles: seat i discards onto pile i; the player takes from pile 3
        GameObject discards = Ui.Node("Discards", canvas, 0, 0);
        // Pile i sits at piles[i]: 0 lower right, 1 upper right, 2 upper left, 3 lower left.
        Vector2[] piles = { new Vector2(850, -210), new Vector2(850, 260), new Vector2(-850, 260), new Vector2(-850, -210) };
        manager.discardDraw = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject pile = Ui.Node("Pile" + i, discards, piles[i].x, piles[i].y);
            // The "Top" node marks where a pile's top tile sits. Host.Place aims at it when the
            // pile is empty or when dropping.
            manager.discardDraw[i] = Ui.Node("Pile" + i + "Top", pile, 0, 0, 100, 137);
            Ui.Node("Pile" + i + "Tiles", pile, 0, 0).tag = "discard";
        }
        // The discard zone covers pile 0 at (850, -210). The Caltavel zone covers pile 3 at (-850,
        // -210), the pile the player takes from.
        manager.discardCollider = Ui.Zone("DiscardZone", discards, 850, -210, 160, 200);
        manager.caltavelDiscard = Ui.Zone("CaltavelDiscard", discards, -850, -210, 160, 200);

        // The bank, the count on top of its tiles, and the final discard shown on it
        manager.bankPosition = new Vector3(850, 25, 0);
        GameObject bank = Ui.Node("Bank", canvas, 850, 25);
        manager.bankImage = Ui.Picture("BankImage", bank, 0, 0, 110, 147);
        manager.bankShrink = Ui.Hidden("BankShrink", bank, 0, 0, 80, 110);
        manager.finalDiscardCollider = Ui.Zone("FinalDiscard", bank, 0, 0, 160, 200);
        manager.bankCount = Ui.Label("BankCount", canvas, "", 850, 25);
        manager.bankCountDisplay = manager.bankCount.gameObject;
        // The indicator mirrors the bank on the left side at (-850, 25).
        manager.joker = Ui.Picture("Indicator", canvas, -850, 25, 100, 137);
        manager.listen21 = Ui.Hidden("Listen21", canvas, 662, 0, 75, 300);
        // Listen21 starts inactive, so its 75 by 300 collider takes no part until the node is
        // activated.
        manager.listen21.AddComponent<BoxCollider2D>().size = new Vector2(75, 300);
        zoom.img = Ui.Picture("Magnifier", canvas, 0, 0, 150, 150);

        // Names, points and the game's own texts
        manager.playerName = new Text[4];
        manager.playerPoints = new Text[4];
        // Seat 0 is bottom left, 1 right, 2 top and 3 left. Each points label sits 150 units to
        // the right of its name.
        Vector2[] seats = { new Vector2(-600, -520), new Vector2(850, 420), new Vector2(0, 520), new Vector2(-850, 420) };
        for (int i = 0; i < 4; i++)
        {
            manager.playerName[i] = Ui.Label("Name" + i, canvas, "", seats[i].x, seats[i].y);
            manager.playerPoints[i] = Ui.Label("Points" + i, canvas, "", seats[i].x + 150, seats[i].y);
        }
        // The translation manager gets only the names of seats 1 to 3, not seat 0.
        translation.name = new[] { manager.playerName[1], manager.playerName[2], manager.playerName[3] };
        manager.gamePanel = Ui.Label("GamePanel", canvas, "", -600, 510);
        manager.coins = Ui.Label("Coins", canvas, "", 300, 520);
        manager.player1Score = Ui.Label("Player1Score", canvas, "", 450, 520);
        manager.redButtons = Ui.Node("RedButtons", canvas, 0, 0);

        // Controls: sorting, opening, adding, finishing, the draw and the taken discard
        manager.inGameUI = Ui.Hidden("InGameUI", canvas, 0, 0, 1920, 1080);
        // The whole in-game control layer starts inactive, so none of its children show until
        // InGameUI is activated.
        GameObject ui = manager.inGameUI;
        manager.pointsInHand = Ui.Label("PointsInHand", ui, "", -860, -280);
        manager.valueInHand = Ui.Label("ValueInHand", ui, "", -860, -250);
        manager.openText = Ui.Label("OpenText", ui, "", -600, -250);
        // Points and pairs share one parent so they move and hide together.
        GameObject required = Ui.Node("Required", ui, 600, -250);
        manager.required = Ui.Label("RequiredPoints", required, "", 0, 0);
        manager.requiredPairs = Ui.Label("RequiredPairs", required, "", 100, 0);
        manager.hideable = Ui.Hidden("Choices", ui, 0, -140, 800, 100);
        string[] choices = { "ByColor", "ByValue", "Pairs", "Runs" };
        for (int i = 0; i < 4; i++)
        {
            // Each lambda needs its own copy of i, because a for-loop variable is one variable
            // shared by every iteration. Without the copy, each button would call place(4).
            int mode = i;
            Ui.Button(choices[i], manager.hideable, choices[i], -300 + 200 * i, 0, () => manager.place(mode));
        }
        manager.handMode = Ui.Button("HandMode", ui, "Hand", -860, -340, () => manager.changeMode(0));
        manager.openMode = Ui.Button("OpenMode", ui, "Open", -860, -440, () => manager.changeMode(1));
        // Ui.Button adds the listeners in order, so a click first switches the mode (0 hand, 1
        // open) and then places. Runs are place(3) and pairs place(2).
        manager.sortSeq = Ui.Button("SortSeq", ui, "", 860, -340, () => manager.changeMode(0), () => manager.place(3));
        manager.sortPair = Ui.Button("SortPair", ui, "", 860, -440, () => manager.changeMode(0), () => manager.place(2));
        manager.openSeq = Ui.Button("OpenSeq", ui, "", -300, -200, () => manager.changeMode(1), () => manager.place(3));
        manager.openPairs = Ui.Button("OpenPairs", ui, "", -100, -200, () => manager.changeMode(1), () => manager.place(2));
        manager.turkishIsle = Ui.Button("TurkishIsle", ui, "", 100, -200, manager.player0Isle);
        manager.finalButton = Ui.Button("FinalButton", ui, "Finish", 300, -200, manager.discardLastCard);
        manager.CaltavelButton = Ui.Button("CaltavelButton", ui, "Put back", -600, -200, manager.attemptTOMoveBackCaltavelCard);
        // The open and add buttons start inactive and are shown only when the game turns them on.
        manager.openSeq.gameObject.SetActive(false);
        manager.openPairs.gameObject.SetActive(false);
        manager.turkishIsle.gameObject.SetActive(false);
        Ui.Button("DrawButton", ui, "Draw", 850, -100, manager.Player1DrawFromBank);
        manager.player0Next = Ui.Button("Player0Next", ui, "", 0, 0);
        manager.player0Next.gameObject.SetActive(false);
        manager.startButton = Ui.Button("StartButton", canvas, "Start", 0, 0);
        // Ui.LabelOf takes each button's child 0, the label Ui.Button creates first.
        translation.sortSeq = Ui.LabelOf(manager.sortSeq);
        translation.sortPair = Ui.LabelOf(manager.sortPair);
        translation.openSeq = Ui.LabelOf(manager.openSeq);
        translation.openPair = Ui.LabelOf(manager.openPairs);
        translation.add = Ui.LabelOf(manager.turkishIsle);

        // Top buttons: quit, scores, the bank tiles, zoom (child 4 stays in view when zoomed)
        GameObject top = Ui.Node("TopLeftButtons", canvas, 0, 0);
        Ui.Button("QuitButton", top, "Menu", 675, 500, () => manager.setQuit(true));
        Ui.Button("ScoresButton", top, "Scores", 475, 500, () => manager.showScores(true));
        Ui.Button("HideBankButton", top, "Hide bank", 785, 500, () => manager.setBankCardsVisibility(false));
        Ui.Button("ShowBankButton", top, "Show bank", 885, 500, () => manager.setBankCardsVisibility(true));
        // The zoom button is the fifth button made here, so it is child 4, the one the comment
        // above keeps in view.
        manager.zoomButton = Ui.Button("ZoomButton", top, "Zoom", 585, 500, manager.Zoom);

        // End screens: won, lost, the score table (child 2; its buttons are its child 1, the fifth
        // of which is hidden when a hand ends) and the quit dialog
        GameObject end = Ui.Node("Game End Screens", canvas, 0, 0);
        manager.won = Ui.Hidden("Won", end, 0, 0, 800, 600);
        manager.lost = Ui.Hidden("Lost", end, 0, 0, 800, 600);
        manager.finalScorePanel = Ui.Hidden("ScoreTable", end, 0, 0, 1000, 800);
        Text scoreTitle = Ui.Label("ScoreTitle", manager.finalScorePanel, "", 0, 330);
        // ScoreTitle is made first, so ScoreButtons is child 1 of the score table. Its fifth
        // button is CloseScoresButton.
        GameObject scoreButtons = Ui.Node("ScoreButtons", manager.finalScorePanel, 0, -300);
        manager.continueButton = Ui.Button("ContinueButton", scoreButtons, "", -400, 0, manager.startNext);
        // The continue button starts disabled and must be made interactable before a next game can
        // start from it.
        manager.continueButton.interactable = false;
        translation.nextGame = Ui.LabelOf(manager.continueButton);
        translation.newGame = Ui.LabelOf(Ui.Button("NewGameButton", scoreButtons, "", -200, 0, manager.startNewGame));
        Text playAgain = Ui.LabelOf(Ui.Button("PlayAgainButton", scoreButtons, "", 0, 0, manager.playAgain));
        Ui.Button("MainMenuButton", scoreButtons, "Menu", 200, 0, () => manager.setQuit(true));
        Ui.Button("CloseScoresButton", scoreButtons, "X", 400, 0, () => manager.showScores(false));
        manager.topName = new Text[4];
        manager.topScore = new Text[4];
        for (int i = 0; i < 4; i++)
        {
            // Score rows run down from y 200 to -100 in steps of 100.
            manager.topName[i] = Ui.Label("TopName" + i, manager.finalScorePanel, "", -150, 200 - 100 * i);
            manager.topScore[i] = Ui.Label("TopScore" + i, manager.finalScorePanel, "", 150, 200 - 100 * i);
        }
        Text wonTitle = Ui.Label("WonTitle", manager.won, "", 0, 200);
        translation.scoreTable = new[] { scoreTitle, wonTitle };
        // Play Again appears twice, on the score table and on the won screen. Both labels are
        // translated.
        translation.playAgain = new[] { playAgain, Ui.LabelOf(Ui.Button("WonPlayAgain", manager.won, "", 0, -200, manager.playAgain)) };
        // The quit dialog is the fourth child (child 3) of the end screens, after won, lost and
        // the score table.
        manager.reallyQuit = Ui.Hidden("QuitDialog", end, 0, 0, 800, 400);
        translation.wannaQuit = Ui.Label("QuitQuestion", manager.reallyQuit, "", 0, 100);
        translation.yes = Ui.LabelOf(Ui.Button("QuitYes", manager.reallyQuit, "", -150, -100, manager.goToMainMenu));
        translation.no = Ui.LabelOf(Ui.Button("QuitNo", manager.reallyQuit, "", 150, -100, () => manager.setQuit(false)));
    }
}
