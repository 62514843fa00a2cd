/*
 * Runs a four-seat tile game in one Unity scene. It builds and shuffles the bank, deals the hands,
 * and drives turns through changeStateTO. Seat 0 is the human player, acting through UI buttons,
 * while seats 1 to 3 are computer players whose DrawFromRandomZone, AIPlace and RandomDiscard
 * calls are scheduled with Invoke. Hands are per-seat lists of holder objects, and opening or
 * adding tiles scans those holders for runs, sets and pairs, then moves the groups onto board
 * lines. At the end of a hand, scores are added to totals kept in PlayerPrefs, along with gold,
 * experience and achievement progress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Start builds the table and the first turn; Update and LateUpdate refresh labels, highlighting
/// and UI draw order on every frame.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Tint used for hand tiles and board holders that a tile can be placed on.
    /// </summary>
    public Color highLightColor;
    public Button zoomButton;
    /// <summary>
    /// Toggled by Zoom and read each frame by LateUpdate, which keeps the enlarged grid drawn on
    /// top.
    /// </summary>
    bool isZoomed = false;

    /// <summary>
    /// Plain mutable two-value holder; isleQueue uses it to pair a computer player's tile with the
    /// board position that tile should animate to.
    /// </summary>
    public class Pair<T, U>
    {
        public Pair()
        {
        }

        public Pair(T first, U second)
        {
            this.First = first;
            this.Second = second;
        }

        public T First { get; set; }
        public U Second { get; set; }
    };

    /// <summary>
    /// Player 0's hand is two rows of this many holders, 30 in all. The group scans in
    /// CheckForSequences, CheckForPairs and CheckForPlace5PairsOf2 treat each row on its own, so a
    /// group never continues from the end of row 0 into row 1.
    /// </summary>
    private int tilesPerRow = 15;
    /// <summary>
    /// Upper bound on the random gaps left in player 0's hand while InitialDraw deals it.
    /// </summary>
    private int availableSpaces = 6;
    /// <summary>
    /// Minimum run-and-set total needed to open. When the stored "Kat" setting is 1, a higher
    /// opening total replaces it, so each later opening must reach at least that total.
    /// </summary>
    private int seqTargetPoints = 101;
    /// <summary>
    /// Number of pairs needed to open with pairs. With "Kat" set to 1, a successful pair opening
    /// raises it to that opening's pair count plus one.
    /// </summary>
    private int numOfPairsTarget = 5;
    private int[] extraJoker = new int[4];
    /// <summary>
    /// Frame countdown for refreshing player 0's highlights. changeStateTO(PLACE) sets it to 5
    /// times the stored "time" setting (10 when none is stored). Update counts it down and calls
    /// highLightPossibleIsle when it reaches 0, after which it settles at -1 until the next PLACE.
    /// </summary>
    private int mustRefreshHigh = -1;

    [Header("Textures")]
    public Texture2D stones;

    [Header("Prefabs")]
    public GameObject tilePrefab;
    public GameObject tileHolderPrefab;
    public GameObject linePrefab;

    [Header("Constants")]
    public Vector3 bankPosition;
    private int[] penaltyPoints;

    public int actualXRes;
    public int actualYRes;


    /// <summary>
    /// Highest tile number and the width of each run line; a run tile is placed at slot number - 1,
    /// so a 13 lands in the last slot.
    /// </summary>
    private const int MAX_VALUE = 13;
    /// <summary>
    /// Tile colours are stored as 1 up to this value, while sprite sheet rows are taken from the
    /// 0-based loop index.
    /// </summary>
    private const int NUMBER_OF_COLORS = 4;


    [Header("Game States")]
    public int STATE;
    public const int PLAYER_TURN = 1;
    public const int HAND_END = 2;
    public const int TURN_END = 3;
    public const int GAME_END = 4;

    public const int DRAW = 5;
    public const int PLACE = 6;
    public const int DISCARD = 7;


    /// <summary>
    /// Indicator tile chosen in GenerateTiles: its number is jokerValue + 1 and its stored colour
    /// jokerColor + 1. The jokers are the next number up in the same colour.
    /// </summary>
    public int jokerValue;
    public int jokerColor;

    [Header("Game elements")]
    public GameObject playerHandBoard;
    /// <summary>
    /// One list of holder objects per seat. Seat 0's list is the very list owned by
    /// playerHandBoard, with 30 visible slots in two rows; seats 1 to 3 get 50 off-screen slots
    /// each. A tile in hand and its holder point at each other through TileScript.tileHolder and
    /// TileHolder.tile, and each move below sets both sides.
    /// </summary>
    public List<GameObject>[] handTileHolder;
    public GameObject grid;
    public int currentPlayerID;
    public List<GameObject> bankTile;
    /// <summary>
    /// discard[i] is the pile of tiles thrown by seat i, with the top at the end of the list. Seat
    /// i draws from discard[i - 1], and seat 0 draws from seat 3's pile.
    /// </summary>
    public List<GameObject>[] discard;
    public GameObject[] player;
    /// <summary>
    /// Board lines in creation order: the first 22 have 13 slots for runs and sets, and the last 33
    /// have 2 slots for pairs. placeOnLineBoard always takes the first empty line of the needed
    /// size, so this order decides where groups appear.
    /// </summary>
    public List<GameObject> line;
    public BoxCollider2D discardCollider;
    public BoxCollider2D finalDiscardCollider;
    public BoxCollider2D caltavelDiscard;
    public Text bankCount;
    /// <summary>
    /// With 0, the sort buttons reorder player 0's hand; with any other value, the same buttons try
    /// to open or add groups (see ShowPlayerCards and changeMode).
    /// </summary>
    private int buttonMode = 0;
    public Text pointsInHand;

    /// <summary>
    /// Seat with the lowest point total, set by sortByScores; endGameBy21 forces it to 0 before
    /// scoring.
    /// </summary>
    private int winner;
    /// <summary>
    /// Rewritten by every discard; it is true only when the last tile thrown was a joker, which
    /// doubles the finisher's bonus in calculateFinalScores2.
    /// </summary>
    public bool lastDiscardedJoker = false;
    /// <summary>
    /// Moves that isle finds for computer players are stored here and animated only after AIPlace's
    /// isle loop has finished.
    /// </summary>
    private List<Pair<GameObject, Vector3>> isleQueue;

    private int lastOpen = 0;


    [Header("Audio")]
    public AudioSource audioSource;
    public AudioClip tileDrop;
    public AudioClip[] newSound;

    private const int SOUND_JOKER = 1;
    private const int SOUND_WIN = 2;
    private const int SOUND_WRONG = 3;

    [Header("GUI Elements")]
    public Button startButton;
    public GameObject hideable;
    public Text player1Score;
    public Text gamePanel;
    public Button continueButton;
    public Text required;
    public Text requiredPairs;
    public Button player0Next;
    public GameObject canvas;
    public GameObject inGameUI;
    public Image bankImage;
    public GameObject bankCountDisplay;
    public GameObject[] discardDraw;
    public Image joker;
    public Text[] playerName;
    public Text[] playerPoints;
    public Text valueInHand;
    public Text openText;

    /// <summary>
    /// Lets a computer player take a joker off the previous seat's pile at most once per turn;
    /// HAND_END resets it.
    /// </summary>
    private int repeats = 0;
    public GameObject won;
    public GameObject lost;


    public Button handMode;
    public Button openMode;

    public Text[] topName;
    public Text[] topScore;
    public GameObject finalScorePanel;

    /// <summary>
    /// Set by checkIfCardWasUsed when an opening did not use the tile taken from a pile. That
    /// method has already sent the game back to DRAW, so AIPlace reads this flag to skip its own
    /// move to DISCARD.
    /// </summary>
    private bool couldntUsePrevPlayerDiscard = false;

    //minor stuff
    public ToastManager toastManager;
    /// <summary>
    /// Count of empty holders to skip when the next tile goes into a hand, since DealCardToPlayer
    /// calls FindXthFreeTileHolder with 1 + holes. InitialDraw raises it while dealing player 0,
    /// and ReArrangeHand uses it and then clears it.
    /// </summary>
    int holes = 0;

    public GameObject redButtons;

    public GameObject reallyQuit;

    public void setQuit(bool mode)
    {
        reallyQuit.SetActive(mode);
    }
    public Image glow;
    public Text coins;

    //Caltavel
    public Button CaltavelButton;

    public Button sortSeq;
    public Button sortPair;
    public Button openSeq;
    public Button openPairs;
    public Button turkishIsle;
    public Button finalButton;

    public Sprite blue;

    public GameObject bankShrink;
    public AdManager adManager;
    public IngameTranslationManager translation;

    public bool isDragging;
    public GameObject listen21;

    /// <summary>
    /// Clears the persisted "21" flag that calculateFinalScores2 reads. It then builds the discard
    /// piles and isleQueue before BeginGame, because BeginGame already changes state and may
    /// schedule a computer player's discard.
    /// </summary>
    void Start()
    {
        PlayerPrefs.SetInt("21", 0);
        Application.targetFrameRate = 60;
        Debug.ClearDeveloperConsole();
        ScreenSetup();
        discard = new List<GameObject>[4];

        isleQueue = new List<Pair<GameObject, Vector3>>();
        penaltyPoints = new int[4];
        for (int i = 0; i < 4; i++)
        {
            discard[i] = new List<GameObject>();
        }
        BeginGame();
        // dif is read only after BeginGame, so any highlighting done during BeginGame sees its
        // default of 0.
        dif = PlayerPrefs.GetInt("difficulty");
    }

    
    int dif;

    public Camera mainCam;

    /// <summary>
    /// Switches between two fixed layouts. When zoomed, the first four children of "TopLeftButtons"
    /// move off-screen to x -3000, the fifth moves to the top right, and "Grid" is scaled to 1.6 ×
    /// 1.35 and drawn last. When unzoomed, all five buttons and the grid return to fixed positions
    /// and the grid to sibling index 3. Both objects are looked up by name on each call, and the
    /// button object needs at least five children.
    /// </summary>
    public void Zoom()
    {
        isZoomed = !isZoomed;
        GameObject topLeft = GameObject.Find("TopLeftButtons");
        GameObject grid = GameObject.Find("Grid");
        if (isZoomed)
        {
            for(int i=0;i<4;i++)
            topLeft.transform.GetChild(i).transform.localPosition = new Vector3(-3000, 0);
            topLeft.transform.GetChild(4).transform.localPosition = new Vector2(925, 500);
            grid.transform.localScale = new Vector3(1.6f, 1.35f, 1);
            grid.transform.localPosition = new Vector3(0, 154, 0);
            grid.transform.SetAsLastSibling();
        }
        else
        {
            topLeft.transform.GetChild(0).transform.localPosition = new Vector2(675, 500);
            topLeft.transform.GetChild(1).transform.localPosition = new Vector2(475, 500);
            topLeft.transform.GetChild(2).transform.localPosition = new Vector2(785, 500);
            topLeft.transform.GetChild(3).transform.localPosition = new Vector2(885, 500);
            topLeft.transform.GetChild(4).transform.localPosition = new Vector2(585, 500);
            grid.transform.localScale = new Vector3(1.2f, 1.1f, 1);
            grid.transform.localPosition = new Vector3(-80, 156, 0);
            grid.transform.SetSiblingIndex(3);

        }

    }

    /// <summary>
    /// Turns the first child of each joker tile lying on any board line on or off; tiles in hands
    /// are not touched.
    /// </summary>
    public void lightUpJokerOnBoard(bool mode)
    {
        int nr = 0;
        foreach (GameObject child in line)
        {

            for (int k = 0; k < child.GetComponent<LineBoard>().size; k++)
            {
                if (child.GetComponent<LineBoard>().tileHolder[k].GetComponent<TileHolder>().tile != null && child.GetComponent<LineBoard>().tileHolder[k].GetComponent<TileHolder>().tile.GetComponent<TileScript>().isJoker)
                {
                    child.GetComponent<LineBoard>().tileHolder[k].GetComponent<TileHolder>().tile.transform.GetChild(0).gameObject.SetActive(mode);

                }

            }
        }
        Debug.Log(nr);
    }

    public void setBankCardsVisibility(bool mode)
    {
        // Inactive tiles are not found by tag, so the bank's own list is walked.
        foreach (GameObject tile in bankTile)
        {
            if (tile.GetComponent<TileScript>().isInBank)
            {
                tile.gameObject.SetActive(mode);
            }
        }
        // The final button is shown exactly when the bank tiles are hidden.
        finalButton.gameObject.SetActive(!mode);
    }

    /// <summary>
    /// Calls endTheTurn on each tile tagged "tile" that player 0 still holds in hand.
    /// </summary>
    public void discardLastCard()
    {
        GameObject[] allTiles = GameObject.FindGameObjectsWithTag("tile");
        foreach (GameObject tile in allTiles)
        {
            if (tile.GetComponent<TileScript>().owner == 0 && tile.GetComponent<TileScript>().isHand)
            {
                tile.GetComponent<TileScript>().endTheTurn();
            }
        }
    }



    // Update is called once per frame
    void Update()
    {
        // Countdown for the delayed highlight refresh set in changeStateTO(PLACE); it runs only
        // during player 0's PLACE step.
        if(currentPlayerID == 0 && STATE == PLACE && mustRefreshHigh >= 0)
        {
            mustRefreshHigh--;
            if(mustRefreshHigh == 0)
            {
                highLightPossibleIsle();
            }
        }
        displayScores();
        // Recomputed every frame with open set to false, so nothing is placed, but the scan still
        // rewrites the numbers of jokers in hand groups through isSequence.
        pointsInHand.text = CheckForSequences(0, false, false, null).ToString();
        if (won.activeSelf)
        {
            won.transform.parent.SetAsLastSibling();
        }
        if (lost.activeSelf)
        {
            lost.transform.parent.SetAsLastSibling();
        }
        if (finalScorePanel.activeSelf)
        {
            finalScorePanel.transform.parent.SetAsLastSibling();
        }
        if (reallyQuit.activeSelf)
        {
            reallyQuit.transform.parent.SetAsLastSibling();
        }
        required.text = seqTargetPoints.ToString();
        requiredPairs.text = numOfPairsTarget.ToString();
        // When all four seats have opened with pairs, the scene is reloaded.
        bool ok = true;
        for(int i = 0; i < 4; i++)
        {
            if(player[i].GetComponent<Player>().openedPair == false)
            {
                ok = false;
            }
        }
        if(ok)
        {
            playAgain();
        }
        // After opening, this label shows the summed numbers of player 0's non-joker tiles.
        if(player[0].GetComponent<Player>().opened)
        {
            valueInHand.text = getHandValue(0).ToString();
        }
        // Once the tile taken from a pile is no longer in hand, the option to return it is
        // withdrawn.
        if(player[0].GetComponent<Player>().lastDiscardTakenCard != null && !player[0].GetComponent<Player>().lastDiscardTakenCard.GetComponent<TileScript>().isHand)
        {
            CaltavelButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// While zoomed, the grid is kept on top of its siblings, or third from the top while a tile is
    /// dragged. The end screens are always drawn last.
    /// </summary>
    void LateUpdate()
    {
        if (isZoomed)
        {
            GameObject grid = GameObject.Find("Grid");
            if (!isDragging)
            {
                grid.transform.SetSiblingIndex(grid.transform.parent.childCount - 1);
            }
            else
            {
                grid.transform.SetSiblingIndex(grid.transform.parent.childCount - 3);
            }
        }
        GameObject.Find("Game End Screens").transform.SetAsLastSibling();
    }

    /// <summary>
    /// Shows or hides player 0's open and add buttons, and the add-to-board button appears only
    /// after opening. After opening, the two open buttons are relabelled as add buttons in the
    /// current language and given the blue sprite. The label arrays are indexed by
    /// translation.language, so they need an entry for each index it can take.
    /// </summary>
    public void setPlayer0(bool mode)
    {
        if (player[0].GetComponent<Player>().opened)
        {
            turkishIsle.gameObject.SetActive(mode);
        }
        string[] texts = { "Add\npair", "Çift\nişle", "Paar\nhinzufügen", "أضف \nالتوأم" };
        string[] texts2 = { "Add\nsequence", "Seri\nişle", "Sequenz\nhinzu", "إضافة \nلمسلسل" };

        openSeq.gameObject.SetActive(mode);
        openPairs.gameObject.SetActive(mode);
        if (player[0].GetComponent<Player>().opened)
        {
            openSeq.transform.GetChild(0).GetComponent<Text>().text = texts2[translation.language];
            openPairs.transform.GetChild(0).GetComponent<Text>().text = texts[translation.language];
            openSeq.GetComponent<Image>().sprite = blue;
            openPairs.GetComponent<Image>().sprite = blue;
            openSeq.transform.GetChild(0).GetComponent<Text>().color = Color.white;
                openPairs.transform.GetChild(0).GetComponent<Text>().color = Color.white;
        }

    }

    /// <summary>
    /// This is the single place where state changes. Each branch sets the panel text and, for
    /// computer players, schedules that player's action after aiDelay seconds. HAND_END advances
    /// the player in turn from 0 to 3 and wraps.
    /// </summary>
    public void changeStateTO(int targetSTATE)
    {
        // Each transition first hides the glow, the return button and player 0's action buttons;
        // the branches below turn back on what the new step needs.
        glow.gameObject.SetActive(false);
        CaltavelButton.gameObject.SetActive(false);
        setPlayer0(false);
        STATE = targetSTATE;
        if (targetSTATE == DRAW)
        {
            gamePanel.text = "Player's " + (currentPlayerID + 1) + " turn!\n";
            gamePanel.text += "Draw a tile from bank or from discard!";
            if (currentPlayerID != 0)
            {
                // Invoke takes the method name as a string, so renaming DrawFromRandomZone,
                // AIPlace or RandomDiscard requires changing these strings too.
                Invoke("DrawFromRandomZone", aiDelay());
            }

            return;
        }
        if (targetSTATE == PLACE)
        {
            if (currentPlayerID == 0)
            {
                glow.gameObject.SetActive(true);
                // The return button is offered only when player 0 took the top of a pile this
                // turn.
                if (player[0].GetComponent<Player>().lastDiscardTakenCard != null)
                {
                    CaltavelButton.gameObject.SetActive(true);
                }
                setPlayer0(true);
                // Example: a stored "time" of 3 gives 15 frames before the hand highlights
                // refresh.
                mustRefreshHigh = 5 * (PlayerPrefs.HasKey("time") ? PlayerPrefs.GetInt("time") : 2);
            }
            gamePanel.text = "Player's " + (currentPlayerID + 1) + " turn!\n";
            if (!player[currentPlayerID].GetComponent<Player>().opened)
            {
                gamePanel.text += "Add a tile to grid or discard!";

            }
            else
            {
                gamePanel.text += "Place more tiles or proceed to discard!\n";
            }


            if (currentPlayerID != 0)
            {
                Invoke("AIPlace", aiDelay());
            }

            return;
        }
        if (targetSTATE == DISCARD)
        {

            if (currentPlayerID == 0)
            {
                // After opening, player 0's tiles that fit on the board are tinted before the
                // discard.
                if (player[0].GetComponent<Player>().opened)
                {
                    highLightPossibleIsle();
                }
            }
            gamePanel.text = "Player's " + (currentPlayerID + 1) + " turn!\n";
            gamePanel.text += "Discard a card!";
            if (currentPlayerID != 0)
            {
                Invoke("RandomDiscard", aiDelay());
            }
            else
            {
                glow.gameObject.SetActive(true);
            }
            return;
        }
        if (targetSTATE == HAND_END)
        {

            // Clears any highlight tint from every tile before the next seat plays.
            foreach (GameObject tile in GameObject.FindGameObjectsWithTag("tile"))
            {
                tile.GetComponent<Image>().color = Color.white;
            }
            getHandCount(currentPlayerID);
            // turnsSinceOpen counts only turns completed after opening; discardCard uses it to
            // decide whether a taken pile tile must be returned.
            if (player[currentPlayerID].GetComponent<Player>().opened == true)
            {
                player[currentPlayerID].GetComponent<Player>().turnsSinceOpen++;
            }
            player[currentPlayerID].GetComponent<Player>().turnsSinceStart++;
            currentPlayerID++;
            repeats = 0;
            if (currentPlayerID > 3)
                currentPlayerID = 0;

            changeStateTO(DRAW);
            return;

        }
        if (targetSTATE == TURN_END)
        {
            // endTurn scores the hand and shows the end screens; the panel text is set after it.
            endTurn();
            gamePanel.text = "TURN OVER!";
            return;
        }
    }



    /// <summary>
    /// Counts the holders of a seat that hold a tile, which is the number of tiles still in hand.
    /// </summary>
    public int getHandCount(int playerID)
    {
        int cnt = 0;
        for (int i = handTileHolder[playerID].Count - 1; i >= 0; i--)
        {
            if (null != handTileHolder[playerID][i].GetComponent<TileHolder>().tile)
            {
                cnt++;
            }
        }

        return cnt;
    }

    /// <summary>
    /// Sums the numbers of the non-joker tiles in a seat's holders, with jokers counting 0.
    /// Example: holders with 5, 7 and a joker give 12. Used for the hand value label and as the
    /// base of the final score.
    /// </summary>
    private int getHandValue(int playerID)
    {
        int cnt = 0;
        for(int i = handTileHolder[playerID].Count - 1; i >= 0; i--)
        {
            if(null!=handTileHolder[playerID][i].GetComponent<TileHolder>().tile && !handTileHolder[playerID][i].GetComponent<TileHolder>().tile.GetComponent<TileScript>().isJoker)
            {
                cnt += handTileHolder[playerID][i].GetComponent<TileHolder>().tile.GetComponent<TileScript>().number;
            }
        }
        return cnt;
    }

    /// <summary>
    /// Computer draw from the previous seat's pile (seat 0's pile for seat 1, seat 3's for seat 0).
    /// A joker on top of that pile is taken if none was taken this turn. Otherwise Random.Range(0,
    /// 14) gives 0 to 13, so 11 times in 14 the bank is used; in the other cases the pile is used
    /// only if the seat has opened. An empty pile always means the bank, and the step ends in
    /// PLACE.
    /// </summary>
    public void DrawFromRandomZone()
    {
        int playZone = currentPlayerID - 1;
        if (playZone == -1)
            playZone = 3;
        if (discard[playZone].Count > 0)
        {
            Debug.Log(couldntUsePrevPlayerDiscard);
            if (discard[playZone][discard[playZone].Count - 1].GetComponent<TileScript>().isJoker && repeats == 0)
            {
                repeats++;
                DrawFromDiscard(playZone, null);
                changeStateTO(PLACE);
                return;
            }
        }
        if ((UnityEngine.Random.Range(0, 14) <= 10) || discard[playZone].Count == 0)
        {
            DealCardToPlayer(currentPlayerID, -1, null, true);
        }
        else if (player[currentPlayerID].GetComponent<Player>().opened)
        {
            DrawFromDiscard(playZone, null);
        }
        else
        {
            DealCardToPlayer(currentPlayerID, -1, null, true);
        }
        changeStateTO(PLACE);
    }

    /// <summary>
    /// Computer discard. Walking the holders from the last one back, card ends on the tile where
    /// the count of non-jokers reaches threshold; Random.Range(2, 3) always yields 2. With fewer
    /// non-jokers it ends on the earliest occupied holder. Example from the end: joker, 4, 9
    /// selects the 9. With more than one tile left this is a normal discard and the hand ends; with
    /// one tile it is the final discard and endTurn scores. A refused discard sends the seat back
    /// to DRAW.
    /// </summary>
    public void RandomDiscard()
    {
        GameObject card = null;
        int threshold = UnityEngine.Random.Range(2, 3);
        int cnt = 0;
        for (int i = handTileHolder[currentPlayerID].Count - 1; i >= 0; i--)
        {
            if (null != handTileHolder[currentPlayerID][i].GetComponent<TileHolder>().tile)
            {
                card = handTileHolder[currentPlayerID][i].GetComponent<TileHolder>().tile;
                if (!handTileHolder[currentPlayerID][i].GetComponent<TileHolder>().tile.GetComponent<TileScript>().isJoker)
                {
                    cnt++;
                }
                if (cnt == threshold)
                {
                    break;
                }

            }
        }
        if (getHandCount(currentPlayerID) > 1)
        {
            if(card != null)
            {
                bool discarded = discardCard(card, false);
                if (!discarded)
                {
                    changeStateTO(DRAW);
                    return;
                }
            }
            endHandCheck();
        }
        else
        {
            if(card != null)
            {
                bool discarded = discardCard(card, true);
                if (!discarded)
                {
                    changeStateTO(DRAW);
                    return;
                }

            }
            endTurn();
        }
    }

    /// <summary>
    /// Another seat plays only while the bank has tiles; an empty bank ends the hand and scores it.
    /// </summary>
    public void endHandCheck()
    {

        if (bankTile.Count > 0)
        {
            changeStateTO(HAND_END);

        }
        else
        {
            changeStateTO(TURN_END);
        }
    }

    /// <summary>
    /// Computer placement. An unopened seat first lays its hand out as runs and sets and tries to
    /// open with them, and only if that fails lays it out as pairs and tries pairs. An opened seat
    /// moves tiles to the board one at a time until isle finds none, and then the queued animations
    /// start. The opening checks may already have moved the state to DRAW, in which case no DISCARD
    /// follows.
    /// </summary>
    public void AIPlace()
    {
        if (!player[currentPlayerID].GetComponent<Player>().opened)
        {
            sortBySequences(player[currentPlayerID].GetComponent<Player>().tile, currentPlayerID);
            CheckForSequences(currentPlayerID, true, false, null);
            if (!player[currentPlayerID].GetComponent<Player>().opened)
            {
                sortByPairs(player[currentPlayerID].GetComponent<Player>().tile, currentPlayerID);
                CheckForPairs(currentPlayerID, true);
            }
        }
        else
        {
            while (isle(currentPlayerID)) ;

            Pair<GameObject, Vector3> pair = null;
            while(isleQueue.Count != 0)
            {
                pair = isleQueue[0];
                isleQueue.RemoveAt(0);
                pair.First.GetComponent<TileScript>().startAnimate(pair.Second);
            }
            
        }
        if(!couldntUsePrevPlayerDiscard)
        {
            changeStateTO(DISCARD);
        }
    }

    public void BeginGame()
    {
        // The round counter "current" picks the first seat: round 1 starts with seat 0, round 2
        // with seat 1, and round 5 with seat 0 again.
        currentPlayerID = (PlayerPrefs.GetInt("current") - 1) % 4;
        InitializeDataStructures();
        InitialDraw();
        inGameUI.gameObject.SetActive(true);
        startButton.gameObject.SetActive(false);
        // The first seat holds 22 tiles after InitialDraw, so the game starts at its discard step.
        changeStateTO(DISCARD);
        initialiseScoreTable();
    }

    /// <summary>
    /// Loads the four persisted totals when "Player0" exists, otherwise starts everyone at 0, and
    /// fills the ranking panel; sortByScores also sets winner.
    /// </summary>
    private void initialiseScoreTable()
    {
        if (PlayerPrefs.HasKey("Player0"))
        {
            for (int i = 0; i < 4; i++)
            {
                player[i].GetComponent<Player>().points = PlayerPrefs.GetInt("Player" + i);
            }
        }
        else
            for (int i = 0; i < 4; i++)
            {
                player[i].GetComponent<Player>().points = 0;
            }
        sortByScores(false);
    }

    /// <summary>
    /// Order matters here: the bank list must exist before GenerateTiles fills it, and seat 0's
    /// holder list is shared with playerHandBoard before GeneratePlayerHandBoardColliders appends
    /// to it. When "Kat" is 0, the parent of the required-points label is hidden.
    /// </summary>
    private void InitializeDataStructures()
    {
        bankTile = new List<GameObject>();
        handTileHolder = new List<GameObject>[4];
        playerHandBoard.GetComponent<PlayerHandBoard>().tileHolder = new List<GameObject>();
        handTileHolder[0] = playerHandBoard.GetComponent<PlayerHandBoard>().tileHolder;
        for (int i = 1; i <= 3; i++)
        {
            handTileHolder[i] = new List<GameObject>();
        }
        GenerateTiles();
        GeneratePlayerHandBoardColliders();
        GenerateGrid();
        if (PlayerPrefs.GetInt("Kat") == 0)
            required.gameObject.transform.parent.gameObject.SetActive(false);


    }

    /// <summary>
    /// Builds 105 tiles: two copies of numbers 1 to 13 in four colours (104), minus the one copy
    /// used as the indicator image, plus two false jokers. Each tile starts in the bank at
    /// bankPosition showing the white sprite, and its real face is kept in actualSprite until
    /// MoveTile reveals it. The sheet is cut into 70 × 100 cells, with the column taken from the
    /// number and the row from the colour; row 0 holds the false-joker images.
    /// </summary>
    private void GenerateTiles()
    {
        // The maximum is exclusive, so the indicator value is 0..11 and the colour 0..3. Number is
        // i+1, so the joker is the tile whose number is indicator+2.
        jokerValue = UnityEngine.Random.Range(0, MAX_VALUE - 1);
        jokerColor = UnityEngine.Random.Range(0, NUMBER_OF_COLORS);
        for (int times = 0; times < 2; times++)
        {
            for (int i = 0; i < MAX_VALUE; i++)
            {
                for (int j = 0; j < NUMBER_OF_COLORS; j++)
                {
                    //genereaza sprite
                    Sprite aux = Sprite.Create(stones, new Rect(i * 70, (j + 1) * 100, 70, 100), new Vector2(0.5f, 0.5f), 100.0f);

                    // Only the first copy of the indicator is held back from the bank; its image
                    // becomes the joker display.
                    if (times == 0 && i == jokerValue && j == jokerColor)
                    {
                        joker.sprite = aux;
                    }
                    else
                    {
                        GameObject card = Instantiate(tilePrefab);
                        card.transform.parent = GameObject.Find("Canvas").transform;
                        card.gameObject.tag = "tile";
                        card.transform.localPosition = bankPosition;
                        card.transform.localScale = Vector3.one;
                        card.GetComponent<Image>().sprite = card.GetComponent<TileScript>().white;
                        card.GetComponent<TileScript>().actualSprite = aux;
                        card.GetComponent<TileScript>().number = i + 1;
                        card.GetComponent<TileScript>().color = j + 1;
                        card.GetComponent<TileScript>().isJoker = false;
                        card.GetComponent<TileScript>().isFalseJoker = false;
                        card.GetComponent<TileScript>().isInBank = true;
                        // Both copies of the number one above the indicator, in its colour, become
                        // jokers and are rotated 180 degrees.
                        if (i == (jokerValue + 1) % 14 && j == jokerColor)
                        {
                            card.GetComponent<TileScript>().isJoker = true;
                            card.transform.rotation = Quaternion.Euler(0, 0, 180);
                        }

                        bankTile.Add(card);

                    }
                }
            }

        }

        for (int i = 0; i < 2; i++)
        {

            Sprite aux = Sprite.Create(stones, new Rect(i * 70, 0, 70, 100), new Vector2(0.5f, 0.5f), 100.0f);
            GameObject card = Instantiate(tilePrefab);
            card.gameObject.tag = "tile";
            card.transform.parent = GameObject.Find("Canvas").transform;
            card.transform.localPosition = bankPosition;
            card.transform.localScale = Vector3.one;
            card.GetComponent<Image>().sprite = card.GetComponent<TileScript>().white;
            card.GetComponent<TileScript>().actualSprite = aux;
            card.GetComponent<TileScript>().isJoker = false;
            card.GetComponent<TileScript>().isFalseJoker = true;
            card.GetComponent<TileScript>().isInBank = true;
            // False jokers carry the joker's colour and number, so comparisons by colour and
            // number match them with that tile.
            card.GetComponent<TileScript>().color = jokerColor + 1;
            card.GetComponent<TileScript>().number = (jokerValue + 2) % 14;
            bankTile.Add(card);
        }

        // Shuffles by moving a random element to the end 50000 times, then keeps the bank counter
        // drawn above the tiles.
        RandomizeList(bankTile);
        bankCount.transform.SetAsLastSibling();
    }

    /// <summary>
    /// Creates 55 board lines under grid. Two columns of 11 lines have 13 slots each (x -542 and
    /// -87), and three columns of 11 lines have 2 slots each (x 368, 438, 508). Each column starts
    /// at y 248.5 and steps down by 50.
    /// </summary>
    private void GenerateGrid()
    {
        for (int times = 0; times < 2; times++)
        {
            for (int i = 0; i < MAX_VALUE - 2; i++)
            {
                GameObject line = Instantiate(linePrefab);
                line.transform.parent = grid.transform;
                line.transform.localPosition = new Vector3(-800 + 455 * times + 258, 248 + 0.5f - i * (50), 0);
                line.GetComponent<LineBoard>().Setup(MAX_VALUE);
                this.line.Add(line);
            }
        }

        for (int times = 0; times < 3; times++)
        {
            for (int i = 0; i < MAX_VALUE - 2; i++)
            {
                GameObject line = Instantiate(linePrefab);
                line.transform.parent = grid.transform;
                line.transform.localPosition = new Vector3(110 + 70 * times + 258, 248 + 0.5f - i * (50), 0);
                line.GetComponent<LineBoard>().Setup(2);
                this.line.Add(line);
            }
        }
    }

    /// <summary>
    /// Seat 0 gets 30 visible holders: slots 0 to 14 in row 0 at y 75 and slots 15 to 29 in row 1
    /// at y -80, with x starting at -698 in steps of 100. They are tagged "tileHolderHand" and
    /// given a transparent background, and the outer loop runs once. Seats 1 to 3 get 50 holders
    /// each, all stacked on one off-screen point per seat, so their tiles animate toward that
    /// point.
    /// </summary>
    private void GeneratePlayerHandBoardColliders()
    {
        for (int times = 0; times < 1; times++)
        {
            for (int j = 0; j < tilesPerRow * 2; j++)
            {
                GameObject collider = Instantiate(tileHolderPrefab);
                collider.GetComponent<BoxCollider2D>().size = new Vector2(1.4f, 1.55f);
                collider.transform.SetParent(playerHandBoard.transform);
                if (j < tilesPerRow)
                {
                    collider.GetComponent<TileHolder>().rowID = 0;
                    collider.transform.localPosition = new Vector3(0 - 698 + j * 100, 75 + times * 5000, 0);
                    this.handTileHolder[times].Add(collider);
                }
                else
                {
                    collider.GetComponent<TileHolder>().rowID = 1;
                    collider.transform.localPosition = new Vector3(0 - 698 + (j - tilesPerRow) * 100, -80 + times * 5000, 0);
                    this.handTileHolder[times].Add(collider);
                }
                collider.transform.GetChild(0).GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
                collider.tag = "tileHolderHand";
            }
        }

        for (int i = 1; i <= 3; i++)
        {

            for (int j = 0; j < 50; j++)
            {
                GameObject collider = Instantiate(tileHolderPrefab);
                collider.transform.SetParent(playerHandBoard.transform);

                if (i == 1)
                {
                    collider.transform.localPosition = new Vector3(1200, 500, 0);
                }
                if (i == 2)
                {
                    collider.transform.localPosition = new Vector3(0, 1500, 0);
                }
                if (i == 3)
                {
                    collider.transform.localPosition = new Vector3(-1200, 500, 0);
                }

                this.handTileHolder[i].Add(collider);
            }
        }
    }

    /// <summary>
    /// Returns the index of the first bank tile with this colour and number, or -1. Used to
    /// hand-pick tiles for computer hands; false jokers can match the joker's colour and number.
    /// </summary>
    private int searchForCard(int color, int number)
    {

        for (int i = 0; i < bankTile.Count; i++)
        {
            if (bankTile[i].GetComponent<TileScript>().color == color && bankTile[i].GetComponent<TileScript>().number == number)
            {
                return i;
            }
        }
        return -1;

    }

    /// <summary>
    /// Deals every seat. index starts at 1 to 3 and is advanced before use, so the four passes
    /// visit each seat once; a start of 2 deals seats 3, 0, 1, 2. Computer seats get 6 or 7
    /// hand-picked groups from the bank, stopping at 21 tiles, and are then topped up from the
    /// front of the bank. Seat 0 gets 21 tiles from the front of the bank with random gaps. Finally
    /// the first seat gets a 22nd tile.
    /// </summary>
    public void InitialDraw()
    {
        int index = UnityEngine.Random.Range(1, 4);

        for (int times = 0; times <= 3; times++)
        {
            index++;
            index %= 4;

            if (index != 0)
            {
                int groupCount = UnityEngine.Random.Range(6, 8);
                for (int group = 0; group < groupCount; group++)
                {
                    // groupKind 0 to 2 (3 in 8) makes a run, 3 to 6 (4 in 8) makes a set, and 7 (1
                    // in 8) makes several pairs.
                    int groupKind = UnityEngine.Random.Range(0, 8);
                    Debug.Log("tipul este " + groupKind);
                    if (groupKind < 3)
                    {
                        int startNumber = UnityEngine.Random.Range(3, 10);
                        int color = UnityEngine.Random.Range(1, 5);
                        int length = UnityEngine.Random.Range(4, 6);
                        // The upper bound is inclusive, so length + 1 numbers are tried: a start
                        // of 5 with length 4 tries 5 through 9. Numbers above 13, or tiles already
                        // dealt, find no bank tile and are skipped.
                        for (int check = startNumber; check <= startNumber + length; check++)
                        {

                            int cardIndex = searchForCard(color, check);
                            if (cardIndex != -1)
                            {
                                if (getHandCount(index) < 21)
                                    DealCardToPlayer(index, cardIndex, null, false);

                            }
                        }
                        if (index == 0)
                        {
                            holes++;
                        }

                    }
                    else if (groupKind < 7)
                    {
                        // A set uses a number from 7 to 13 and the first 3 or 4 colours.
                        int val = UnityEngine.Random.Range(7, 14);
                        if (index == 0)
                        {
                            Debug.Log(val);
                        }
                        int length = UnityEngine.Random.Range(3, 5);
                        for (int check = 0; check < length; check++)
                        {
                            // The stored colours are 1..4.
                            int cardIndex = searchForCard(check + 1, val);
                            if (cardIndex != -1)
                            {
                                if (getHandCount(index) < 21)
                                    DealCardToPlayer(index, cardIndex, null, false);
                            }

                        }
                        if (index == 0)
                        {
                            holes++;
                        }
                    }
                    else
                    {
                        // Picks 4 or 5 random low tiles (1 to 7), each searched twice so that both
                        // copies can be dealt as a pair.
                        int length = UnityEngine.Random.Range(4, 6);
                        for (int check = 0; check < length; check++)
                        {
                            int val = UnityEngine.Random.Range(1, 8);
                            int color = UnityEngine.Random.Range(1, 5);
                            int cardIndex = searchForCard(color, val);
                            if (cardIndex != -1)
                            {
                                if (getHandCount(index) < 21)
                                    DealCardToPlayer(index, cardIndex, null, false);
                            }
                            cardIndex = searchForCard(color, val);
                            if (cardIndex != -1)
                            {
                                if (getHandCount(index) < 21)
                                    DealCardToPlayer(index, cardIndex, null, false);
                            }

                        }
                        if (index == 0)
                        {
                            holes++;
                        }
                    }


                }
                // Tops up a computer hand to 21 tiles from the front of the shuffled bank.
                for (int i = getHandCount(index); i < 21; i++)
                {
                    DealCardToPlayer(index, -1, null, false);
                    if (index == 0 && UnityEngine.Random.Range(0, 3) == 0)
                    {
                        if (holes < availableSpaces)
                            holes++;
                    }
                }
            }
            else
            {
                for (int i = 0; i < 21; i++)
                {
                    // Before each of seat 0's 21 tiles there is a one-in-three chance of adding
                    // one more gap, capped at availableSpaces; DealCardToPlayer then skips that
                    // many empty holders.
                    if (index == 0 && UnityEngine.Random.Range(0, 3) == 0)
                    {
                        if (holes < availableSpaces)
                            holes++;
                    }
                    DealCardToPlayer(index, -1, null, false);

                }
            }
        }
        DealCardToPlayer(currentPlayerID, -1, null, false);
    }

    /// <summary>
    /// Returns the index of the target-th empty holder of a seat, counting from 1, or 0 when there
    /// are fewer empty holders. Example: holders [tile, empty, tile, empty, empty] with target 2
    /// give index 3.
    /// </summary>
    private int FindXthFreeTileHolder(int target, int playerID)
    {
        int cnt = 0;
        for (int i = 0; i < handTileHolder[playerID].Count; i++)
        {
            TileHolder holder = handTileHolder[playerID][i].GetComponent<TileHolder>();
            if (holder.tile == null)
            {
                cnt++;
                if (cnt == target)
                {
                    return i;
                }
            }
        }
        return 0;
    }
    //animate - true(starts animation), false(just put the card in place)
    private void DealCardToPlayer(int playerID, int cardId, GameObject tileHolder, bool animate)
    {
        // Moves bank tile cardId into a seat's hand, where -1 means the front tile. It goes into
        // tileHolder when that is given and empty, otherwise into the first empty holder after
        // skipping holes empty ones. Holder and tile are linked both ways, the tile is placed at
        // once or animated, marked as in hand, and moved from bankTile to the player's list.
        // MoveTile reveals the face only for seat 0 here, since the tile is still in the bank list
        // when it is called. With an empty bank nothing is dealt and the bank image turns
        // transparent.
        int freeTile = 0;
        if (bankTile.Count > 0)
        {
            if (cardId == -1)
            {
                cardId = 0;
            }

            //choose the card from the bank to the player
            if (playerID != -1)
            {
                if (tileHolder != null && tileHolder.GetComponent<TileHolder>().tile == null)
                {
                    tileHolder.GetComponent<TileHolder>().tile = bankTile[cardId];
                    bankTile[cardId].GetComponent<TileScript>().tileHolder = tileHolder;
                    if (!animate)
                    {
                        bankTile[cardId].transform.position = tileHolder.transform.position;
                    }
                    else
                    {
                        bankTile[cardId].GetComponent<TileScript>().startAnimate(tileHolder.transform.position);
                    }

                }
                else
                {

                    freeTile = FindXthFreeTileHolder(1 + holes, playerID);
                    handTileHolder[playerID][freeTile].GetComponent<TileHolder>().tile = bankTile[cardId];
                    bankTile[cardId].GetComponent<TileScript>().tileHolder = handTileHolder[playerID][freeTile];
                    if (!animate)
                    {
                        bankTile[cardId].transform.position = handTileHolder[playerID][freeTile].transform.position;
                    }
                    else
                    {
                        bankTile[cardId].GetComponent<TileScript>().startAnimate(handTileHolder[playerID][freeTile].transform.position);
                    }

                }

                bankTile[cardId].GetComponent<TileScript>().owner = playerID;
                bankTile[cardId].GetComponent<TileScript>().isHand = true;
                bankTile[cardId].GetComponent<TileScript>().isInBank = false;


                MoveTile(bankTile[cardId], bankTile, player[playerID].GetComponent<Player>().tile, playerID);
            }
        }
        if (bankTile.Count == 0)
        {
            bankImage.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
        }
    }

    /// <summary>
    /// Returns the tile this seat took from the previous seat's pile to the top of that pile. It
    /// unlinks the tile from its holder, marks it ownerless and out of hand, parents it under the
    /// second child of the pile area's parent, and animates it there. With withPenalty the seat
    /// gains 101 points, and player 0 sees a message. Requires lastDiscardTakenCard to be set and
    /// still linked to a holder; it is cleared at the end.
    /// </summary>
    public void moveCaltavelCardBack(bool withPenalty)
    {
        GameObject tile = player[currentPlayerID].GetComponent<Player>().lastDiscardTakenCard;

        int playerZone = currentPlayerID - 1;
        if (playerZone == -1)
            playerZone = 3;
        MoveTile(tile, player[currentPlayerID].GetComponent<Player>().tile, discard[playerZone], currentPlayerID);
        if (currentPlayerID != -1)
        {
            tile.GetComponent<TileScript>().tileHolder.GetComponent<TileHolder>().tile = null;
            tile.GetComponent<TileScript>().tileHolder = null;
        }
        tile.GetComponent<TileScript>().owner = -1;
        tile.GetComponent<TileScript>().isHand = false;

        tile.transform.parent = discardDraw[playerZone].transform.parent.GetChild(1);
        tile.transform.SetAsLastSibling();
        tile.GetComponent<TileScript>().startAnimate(discardDraw[playerZone].transform.position);
        if (withPenalty)
        {
            player[currentPlayerID].GetComponent<Player>().points += 101;
            if (currentPlayerID == 0)
            {
                toastManager.showMessage(translation.didNotUsePrev[translation.language]);
            }
        }
        
        player[currentPlayerID].GetComponent<Player>().lastDiscardTakenCard = null;
    }

    /// <summary>
    /// Player 0 gives back the taken pile tile without penalty and draws again.
    /// </summary>
    public void attemptTOMoveBackCaltavelCard()
    {
        moveCaltavelCardBack(false);
        changeStateTO(DRAW);
    }

    /// <summary>
    /// Switches both the click handling and the raycast target of the return button, so a disabled
    /// button also lets clicks pass through.
    /// </summary>
    public void setRaycastCaltavelButton(bool mode)
    {
        CaltavelButton.GetComponent<Button>().enabled = mode;
        CaltavelButton.GetComponent<Image>().raycastTarget = mode;
    }

    /// <summary>
    /// Throws tile onto this seat's pile and returns true, or returns false without discarding. If
    /// the seat took a pile tile this turn, the thrown tile is first sent back toward its holder.
    /// If that taken tile is still in hand and the seat has not completed a turn since opening, the
    /// taken tile goes back with a 101-point penalty and nothing is discarded.
    /// </summary>
    public bool discardCard(GameObject tile, bool final)
    {
        if(player[currentPlayerID].GetComponent<Player>().lastDiscardTakenCard != null)
        {
            tile.GetComponent<TileScript>().startAnimate(tile.GetComponent<TileScript>().tileHolder.transform.position);
            if(player[currentPlayerID].GetComponent<Player>().lastDiscardTakenCard.GetComponent<TileScript>().isHand)
            {
                if(player[currentPlayerID].GetComponent<Player>().turnsSinceOpen < 1)
                {
                    moveCaltavelCardBack(true);
                    return false;
                }

            }

        }


        if (tile.GetComponent<TileScript>().isJoker)
        {
            lastDiscardedJoker = true;
            player[currentPlayerID].GetComponent<Player>().points += 101;
            if (currentPlayerID == 0)
            {
                toastManager.showMessage(translation.discardJokerPenalty[translation.language]);
            }
        }
        else
        {
            // A non-joker costs 101 points when more than one tile remains, the tile is not
            // flagged as in hand, and canBeUsedInASetOrRun finds a board slot for it.
            if (getHandCount(currentPlayerID) > 1 && canBeUsedInASetOrRun(tile.GetComponent<TileScript>()) && !tile.GetComponent<TileScript>().isHand)
            {
                player[currentPlayerID].GetComponent<Player>().points += 101;
                if (currentPlayerID == 0)
                {
                   toastManager.showMessage(translation.discardUsableTilePenalty[translation.language]);
                }
            }
            lastDiscardedJoker = false;
        }
        tile.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 137);
        MoveTile(tile, player[currentPlayerID].GetComponent<Player>().tile, discard[currentPlayerID], currentPlayerID);
        PlaySound("tileDrop");
        int playZone = currentPlayerID;
        if (currentPlayerID != -1)
        {
            tile.GetComponent<TileScript>().tileHolder.GetComponent<TileHolder>().tile = null;
            tile.GetComponent<TileScript>().tileHolder = null;
        }
        tile.GetComponent<TileScript>().owner = -1;
        tile.GetComponent<TileScript>().isHand = false;
        tile.GetComponent<TileScript>().startAnimate(discardDraw[playZone].transform.position);
        tile.transform.parent = discardDraw[playZone].transform.parent.GetChild(1);
        tile.transform.SetAsLastSibling();
        // A final discard goes under the final discard collider and animates to the bank counter
        // instead of staying on the pile.
        if (final)
        {
            tile.transform.parent = (finalDiscardCollider.transform);
            tile.transform.SetAsLastSibling();
            tile.transform.localPosition = Vector3.zero + new Vector3(0, 20, 0);
            tile.GetComponent<TileScript>().startAnimate(bankCountDisplay.transform.position);
        }
        return true;
    }

    /// <summary>
    /// Moves a tile between two of the tile lists and clears its tint. The face is revealed unless
    /// the tile is still in the bank and the mover is a computer seat, which keeps computer draws
    /// face down. Removing a tile from a list that does not hold it does nothing.
    /// </summary>
    public void MoveTile(GameObject tile, List<GameObject> from, List<GameObject> to, int playerID)
    {
        tile.GetComponent<Image>().color = Color.white;
        if (!bankTile.Contains(tile) || playerID == 0)
        {
            tile.GetComponent<Image>().sprite = tile.GetComponent<TileScript>().actualSprite;
        }

        from.Remove(tile);
        to.Add(tile);
    }

    /// <summary>
    /// Returns true when some empty board holder accepts the tile through
    /// checkGridTileHolder(holder, true, false). That call can move the tile, so its world position
    /// is saved first and restored either way; on a match the tile is also reparented to that
    /// holder.
    /// </summary>
    bool canBeUsedInASetOrRun(TileScript tile)
    {
        Vector3 position = tile.transform.position;
        GameObject[] allHolders = GameObject.FindGameObjectsWithTag("tileHolderBoard");
        for(int i = 0; i < allHolders.Length; i++)
        {
            if (allHolders[i].GetComponent<TileHolder>().tile == null)
            {
                if (tile.checkGridTileHolder(allHolders[i], true, false))
                {
                    tile.transform.SetParent(allHolders[i].transform);
                    tile.transform.position = position;
                    return true;
                }
            }
        }
        tile.transform.position = position;
        return false;
    }

    private void RandomizeList(List<GameObject> list)
    {
        for (int i = 0; i < 50000; i++)
        {
            GameObject aux = list[UnityEngine.Random.Range(0, list.Count - 1)];
            list.Remove(aux);
            list.Add(aux);
        }
    }

    /// <summary>
    /// Records the screen size in pixels and fills in player 0's name label.
    /// </summary>
    public void ScreenSetup()
    {
        actualYRes = Screen.height;
        actualXRes = Screen.width;
        Debug.Log(Screen.height + " " + Screen.width);
        SetNames();
    }

    /// <summary>
    /// Runs every frame from Update, refreshing the points of all four seats, the bank size, and
    /// gold when it is stored.
    /// </summary>
    private void displayScores()
    {
        for (int i = 0; i < 4; i++)
        {
            playerPoints[i].text = "" + player[i].GetComponent<Player>().points;
        }
        bankCount.text = bankTile.Count + "";

        if (PlayerPrefs.HasKey("gold"))
        {
            coins.text = PlayerPrefs.GetInt("gold") + "";
        }
    }

    /// <summary>
    /// Only "tileDrop" selects a clip; any other string replays whatever clip is already loaded.
    /// </summary>
    public void PlaySound(string type)
    {
        if (type == "tileDrop")
        {
            audioSource.GetComponent<AudioSource>().clip = tileDrop;
        }

       
        audioSource.Play();
    }

    /// <summary>
    /// Delay before a computer seat acts: a stored "time" of 1, 2 or 3 gives 0.4, 0.6 or 0.7
    /// seconds, and any other value or none gives 0.5 seconds.
    /// </summary>
    float aiDelay()
    {
        if(PlayerPrefs.HasKey("time"))
        {
            float time = PlayerPrefs.GetInt("time");
            if (time == 1)
            {
                return 0.4f;
            }
            if (time == 2)
            {
                return 0.6f;
            }
            if(time == 3)
            {
                return 0.7f;
            }
        }
        return 0.5f;
    }

    public void DrawFromBank()
    {
        DealCardToPlayer(currentPlayerID, -1, null, true);
        changeStateTO(PLACE);
    }

    /// <summary>
    /// Player 0 may draw from the bank only during its own DRAW step.
    /// </summary>
    public void Player1DrawFromBank()
    {
        if(currentPlayerID == 0 && STATE == DRAW)
        {
            DrawFromBank();
        }
    }

    /// <summary>
    /// Deals a specific bank tile into the given holder. If card is not in the bank, IndexOf gives
    /// -1, which DealCardToPlayer treats as the front tile.
    /// </summary>
    public void drawThisCard(GameObject card, GameObject tileHolder)
    {
        int cardIndex = bankTile.IndexOf(card);
        DealCardToPlayer(currentPlayerID, cardIndex, tileHolder, true);
        changeStateTO(PLACE);
    }

    bool isInAnyGrave(GameObject tile)
    {
        for(int i = 0; i < 4; i++)
        {
            if (discard[i].Contains(tile))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Takes the top tile of pile zone into the current seat's hand: into tileHolder when it is
    /// given and empty, otherwise into the first empty holder, without skipping gaps. The tile
    /// becomes movable and is recorded as lastDiscardTakenCard, which checkIfCardWasUsed and
    /// discardCard check later.
    /// </summary>
    public void DrawFromDiscard(int zone, GameObject tileHolder)
    {
        int freeTile = 0;
        if (discard[zone].Count > 0)
        {
            if (currentPlayerID != -1)
            {
                if (tileHolder != null && tileHolder.GetComponent<TileHolder>().tile == null)
                {
                    tileHolder.GetComponent<TileHolder>().tile = discard[zone][discard[zone].Count - 1];
                    discard[zone][discard[zone].Count - 1].GetComponent<TileScript>().tileHolder = tileHolder;
                    discard[zone][discard[zone].Count - 1].GetComponent<TileScript>().startAnimate(tileHolder.transform.position);
                }
                else
                {
                    
                    freeTile = FindXthFreeTileHolder(1, currentPlayerID);
                    handTileHolder[currentPlayerID][freeTile].GetComponent<TileHolder>().tile = discard[zone][discard[zone].Count - 1];
                    discard[zone][discard[zone].Count - 1].GetComponent<TileScript>().tileHolder = handTileHolder[currentPlayerID][freeTile];
                    discard[zone][discard[zone].Count - 1].GetComponent<TileScript>().startAnimate(handTileHolder[currentPlayerID][freeTile].transform.position);
                }
            }
            // Each line here reads the pile's last element, so MoveTile, which removes that
            // element, has to remain the last of these steps.
            discard[zone][discard[zone].Count - 1].transform.parent = GameObject.Find("Canvas").transform;
            discard[zone][discard[zone].Count - 1].GetComponent<TileScript>().isHand = true;
            discard[zone][discard[zone].Count - 1].GetComponent<TileScript>().canBeMoved = true;



            player[currentPlayerID].GetComponent<Player>().lastDiscardTakenCard = discard[zone][discard[zone].Count - 1];
            MoveTile(discard[zone][discard[zone].Count - 1], discard[zone], player[currentPlayerID].GetComponent<Player>().tile, currentPlayerID);
            
            PlaySound("tileDrop");
        }
    }

    public void setJoker()
    {
    }

    public void place(int mode)
    {
        ShowPlayerCards(mode);
    }

    /// <summary>
    /// In sort mode (buttonMode 0), the button index chooses how player 0's hand is arranged: 0 by
    /// colour, 1 by number, 2 by pairs, 3 by runs and sets. In open mode, 3 tries to open or add
    /// runs and sets and 2 tries pairs, but only during player 0's PLACE step. Otherwise a message
    /// explains why (first round, or not yet opened).
    /// </summary>
    public void ShowPlayerCards(int mode)
    {
        hideable.SetActive(false);
        if (buttonMode == 0)
        {
            List<GameObject> aux = player[0].GetComponent<Player>().tile;
            if (mode == 0)
            {
                sortByColor(aux, 0);
            }
            if (mode == 1)
            {
                sortByValue(aux, 0);
            }
            if (mode == 2)
            {
                sortByPairs(aux, 0);
            }
            if (mode == 3)
            {
                sortBySequences(aux, 0);
            }
        }
        else
        {
            Debug.Log(STATE);
            if (STATE == PLACE && currentPlayerID == 0)
            {
                if (mode == 3)
                {
                    CheckForSequences(0, true, false, null);
                }
                if (mode == 2)
                {
                    CheckForPairs(0, true);
                }
            }
            else
            {
                if (player[currentPlayerID].GetComponent<Player>().turnsSinceStart == 0)
                {
                    toastManager.showMessage(translation.firstRound[translation.language]);
                }
                else
                if (player[0].GetComponent<Player>().opened == false)
                {
                    toastManager.showMessage(translation.beforeOpen[translation.language]);
                }
            }
        }
    }

    /// <summary>
    /// Exchange sort over every ordered index pair, swapping when tile i comes before tile j by
    /// colour and then number. Only pairs where both tiles are in hand are compared, so board tiles
    /// are not swapped. ReArrangeHand then leaves a gap at each colour change.
    /// </summary>
    private void sortByColor(List<GameObject> tile, int playerID)
    {
        for (int i = 0; i < tile.Count; i++)
        {
            for (int j = 0; j < tile.Count; j++)
            {
                if (tile[i].GetComponent<TileScript>().isHand && tile[j].GetComponent<TileScript>().isHand)
                {
                    if (tile[i].GetComponent<TileScript>().color < tile[j].GetComponent<TileScript>().color || (tile[i].GetComponent<TileScript>().color == tile[j].GetComponent<TileScript>().color && tile[i].GetComponent<TileScript>().number < tile[j].GetComponent<TileScript>().number))
                    {
                        Swap(tile, i, j);
                    }
                }
            }
        }
        ReArrangeHand(0, playerID);
    }

    /// <summary>
    /// Same scheme keyed on number first, then colour; ReArrangeHand leaves a gap at each change of
    /// number.
    /// </summary>
    private void sortByValue(List<GameObject> tile, int playerID)
    {
        for (int i = 0; i < tile.Count; i++)
        {
            for (int j = 0; j < tile.Count; j++)
            {
                if (tile[i].GetComponent<TileScript>().isHand && tile[j].GetComponent<TileScript>().isHand)
                {
                    if (tile[i].GetComponent<TileScript>().number < tile[j].GetComponent<TileScript>().number || (tile[i].GetComponent<TileScript>().number == tile[j].GetComponent<TileScript>().number && tile[i].GetComponent<TileScript>().color < tile[j].GetComponent<TileScript>().color))
                    {
                        Swap(tile, i, j);
                    }
                }
            }
        }
        ReArrangeHand(1, playerID);
    }

    /// <summary>
    /// Greedy pairing. Board tiles are set aside, then each hand tile is paired with the first
    /// identical non-joker tile, or failing that with the first joker. Unpaired tiles follow the
    /// pairs, and board tiles go last. Example: 4, 7, 4, joker gives 4, 4, 7, joker, and
    /// ReArrangeHand then leaves a gap after each two tiles.
    /// </summary>
    private void sortByPairs(List<GameObject> tile, int playerID)
    {
        List<GameObject> pairs;
        List<GameObject> normalCards;
        List<GameObject> local;
        pairs = new List<GameObject>();
        normalCards = new List<GameObject>();
        local = new List<GameObject>();

        for (int i = 0; i < tile.Count; i++)
        {
            if (!tile[i].GetComponent<TileScript>().isHand)
            {
                local.Add(tile[i]);
            }
        }

        for (int i = 0; i < local.Count; i++)
        {
            tile.Remove(local[i]);
        }
        while (tile.Count > 0)
        {
            GameObject currentCard = tile[0];
            tile.Remove(currentCard);
            bool found = false;
            for (int i = 0; i < tile.Count; i++)
            {

                if (ValidPair(currentCard, tile[i], false))
                {
                    pairs.Add(currentCard);
                    pairs.Add(tile[i]);

                    tile.Remove(tile[i]);
                    found = true;
                    i--;
                    break;
                }
            }
            if (!found)
            {
                for (int i = 0; i < tile.Count; i++)
                {

                    if (ValidPair(currentCard, tile[i], true))
                    {
                        pairs.Add(currentCard);
                        pairs.Add(tile[i]);

                        tile.Remove(tile[i]);
                        found = true;
                        i--;
                        break;
                    }
                }
            }
            if (found == false)
            {
                normalCards.Add(currentCard);
            }

        }
        for (int i = 0; i < pairs.Count; i++)
        {
            tile.Add(pairs[i]);
        }
        for (int i = 0; i < normalCards.Count; i++)
        {
            tile.Add(normalCards[i]);
        }
        for (int i = 0; i < local.Count; i++)
        {
            tile.Add(local[i]);
        }
        ReArrangeHand(2, playerID);
    }

    /// <summary>
    /// Lays out runs and sets through the holders rather than the list order. For each colour,
    /// numbers are tried from 13 down to 1 and consecutive hits collected; a joker may fill a
    /// missing number, and chains shorter than 3 return to the leftovers. Leftovers are then
    /// grouped by number across colours, keeping groups of 3 or more. Each group starts after one
    /// more skipped empty holder than the one before, so after a group fills holders 0 to 2 the
    /// next starts at holder 4; leftovers come last.
    /// </summary>
    private void sortBySequences(List<GameObject> tile, int playerID)
    {
        List<List<GameObject>> sequences;
        List<GameObject> possibleseq;
        List<GameObject> leftOver;
        sequences = new List<List<GameObject>>();
        possibleseq = new List<GameObject>();
        leftOver = new List<GameObject>();
        int inc = 0;
        for (int i = 0; i < tile.Count; i++)
        {
            if (tile[i].GetComponent<TileScript>().isHand)
                leftOver.Add(tile[i]);
        }
        Debug.Log(leftOver.Count);
        for (int color = 1; color <= NUMBER_OF_COLORS; color++)
        {
            for (int number = MAX_VALUE; number >= 1; number--)
            {
                GameObject card = isTileAvailable(leftOver, color, number);
                if (card != null)
                {
                    possibleseq.Add(card);
                    leftOver.Remove(card);
                }
                else
                {
                    if (possibleseq.Count >= 3)
                    {
                        sequences.Add(possibleseq);
                    }
                    else
                    {
                        for (int i = 0; i < possibleseq.Count; i++)
                        {
                            leftOver.Add(possibleseq[i]);
                        }
                    }
                    possibleseq = new List<GameObject>();
                }
            }
            for (int i = 0; i < possibleseq.Count; i++)
            {
                leftOver.Add(possibleseq[i]);
            }
            possibleseq = new List<GameObject>();

        }
        for (int number = 1; number <= MAX_VALUE; number++)
        {
            for (int color = 1; color <= NUMBER_OF_COLORS; color++)
            {
                GameObject card = isTileAvailable(leftOver, color, number);
                if (card != null)
                {
                    possibleseq.Add(card);
                    leftOver.Remove(card);

                }
            }
            if (possibleseq.Count >= 3)
            {
                sequences.Add(possibleseq);
                possibleseq = new List<GameObject>();
            }

            for (int i = 0; i < possibleseq.Count; i++)
            {
                leftOver.Add(possibleseq[i]);
            }
            possibleseq = new List<GameObject>();
        }

        for (int i = 0; i < tile.Count; i++)
        {
            if (tile[i].GetComponent<TileScript>().isHand)
            {
                tile[i].GetComponent<TileScript>().tileHolder.GetComponent<TileHolder>().tile = null;
                tile[i].GetComponent<TileScript>().tileHolder = null;
            }
        }


        Debug.Log("gasit " + sequences.Count + " la " + currentPlayerID);
        for (int i = 0; i < sequences.Count; i++)
        {
            for (int j = 0; j < sequences[i].Count; j++)
            {
                int freeTile = FindXthFreeTileHolder(1 + inc, playerID);
                handTileHolder[playerID][freeTile].GetComponent<TileHolder>().tile = sequences[i][j];
                sequences[i][j].GetComponent<TileScript>().tileHolder = handTileHolder[playerID][freeTile];
                sequences[i][j].GetComponent<TileScript>().startAnimate(handTileHolder[playerID][freeTile].transform.position);
            }
            inc++;
        }

        for (int j = 0; j < leftOver.Count; j++)
        {
            int freeTile = FindXthFreeTileHolder(1 + inc, playerID);
            handTileHolder[playerID][freeTile].GetComponent<TileHolder>().tile = leftOver[j];
            leftOver[j].GetComponent<TileScript>().tileHolder = handTileHolder[playerID][freeTile];
            leftOver[j].GetComponent<TileScript>().startAnimate(handTileHolder[playerID][freeTile].transform.position);
        }
    }

    /// <summary>
    /// Returns a tile of this colour and number from list, or else the first joker in it, or null.
    /// Callers remove the result, so one joker fills at most one gap.
    /// </summary>
    private GameObject isTileAvailable(List<GameObject> list, int color, int number)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].GetComponent<TileScript>().color == color && list[i].GetComponent<TileScript>().number == number)
            {
                return list[i];
            }
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].GetComponent<TileScript>().isJoker)
            {
                return list[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Two tiles pair when both their getValue numbers and their colours match, or when exactly one
    /// is a joker and jokers are accepted; two jokers never pair.
    /// </summary>
    private bool ValidPair(GameObject tile1, GameObject tile2, bool acceptJoker)
    {
        if (acceptJoker == false)
        {
            if (tile1.GetComponent<TileScript>().isJoker || tile2.GetComponent<TileScript>().isJoker)
            {
                return false;
            }
        }
        if (tile1.GetComponent<TileScript>().isJoker && tile2.GetComponent<TileScript>().isJoker)
            return false;
        if (tile1.GetComponent<TileScript>().isJoker || tile2.GetComponent<TileScript>().isJoker)
            return true;
        if (tile1.GetComponent<TileScript>().getValue() == tile2.GetComponent<TileScript>().getValue() && tile1.GetComponent<TileScript>().color == tile2.GetComponent<TileScript>().color)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same test applied to a group that must hold exactly two tiles.
    /// </summary>
    private bool ValidPair(List<GameObject> tile, bool acceptJoker)
    {
        if (tile.Count != 2)
        {
            return false;
        }
        if (acceptJoker == false)
        {
            if (tile[0].GetComponent<TileScript>().isJoker || tile[1].GetComponent<TileScript>().isJoker)
            {
                return false;
            }
        }
        if (tile[0].GetComponent<TileScript>().isJoker && tile[1].GetComponent<TileScript>().isJoker)
            return false;
        if (tile[0].GetComponent<TileScript>().isJoker || tile[1].GetComponent<TileScript>().isJoker)
            return true;
        if (tile[0].GetComponent<TileScript>().getValue() == tile[1].GetComponent<TileScript>().getValue() && tile[0].GetComponent<TileScript>().color == tile[1].GetComponent<TileScript>().color)
        {
            return true;
        }
        return false;
    }

    public static void Swap<T>(IList<T> list, int indexA, int indexB)
    {
        T tmp = list[indexA];
        list[indexA] = list[indexB];
        list[indexB] = tmp;
    }

    /// <summary>
    /// Re-lays out a seat's in-hand tiles in list order after sorting. All their holders are
    /// emptied, then each tile goes into the first empty holder after holes skipped ones. holes
    /// rises by one when the colour changes (mode 0), when the number changes (mode 1) or before
    /// each even list index (mode 2), up to 7. Example, mode 1 with 3, 3, 5: holders 0, 1 and then
    /// 3. holes is cleared at the end so that later deals do not skip holders.
    /// </summary>
    public void ReArrangeHand(int mode, int playerID)
    {
        List<GameObject> aux = player[playerID].GetComponent<Player>().tile;

        for (int i = 0; i < aux.Count; i++)
        {
            if (aux[i].GetComponent<TileScript>().isHand)
            {
                aux[i].GetComponent<TileScript>().tileHolder.GetComponent<TileHolder>().tile = null;
                aux[i].GetComponent<TileScript>().tileHolder = null;
            }
        }

        holes = 0;
        int lastColor = 0;
        int lastNumber = 0;
        if (aux.Count > 0)
        {
            lastColor = aux[0].GetComponent<TileScript>().color;
        }
        int maxHoleSticks = 7;
        for (int i = 0; i < aux.Count; i++)
        {
            if (aux[i].GetComponent<TileScript>().isHand)
            {

                if (mode == 0 && i > 0 && lastColor != aux[i].GetComponent<TileScript>().color)
                {
                    holes++;
                }
                if (mode == 1 && i > 0 && lastNumber != aux[i].GetComponent<TileScript>().number)
                {
                    holes++;
                }
                if (mode == 2 && i > 0 && i % 2 == 0)
                {
                    holes++;
                }
                if (holes > maxHoleSticks)
                {
                    holes = maxHoleSticks;
                }

                int freeTile = FindXthFreeTileHolder(1 + holes, playerID);
                handTileHolder[playerID][freeTile].GetComponent<TileHolder>().tile = aux[i];
                aux[i].GetComponent<TileScript>().tileHolder = handTileHolder[playerID][freeTile];
                aux[i].GetComponent<TileScript>().startAnimate(handTileHolder[playerID][freeTile].transform.position);
                lastColor = aux[i].GetComponent<TileScript>().color;
                lastNumber = aux[i].GetComponent<TileScript>().number;

            }
        }
        holes = 0;
    }

    /// <summary>
    /// Two tiles form a pair when their colour and number match, or when either one is any kind of
    /// joker according to isAnyJoker.
    /// </summary>
    public bool isPairOf2(List<GameObject> tile)
    {
        if (tile.Count != 2)
        {
            return false;
        }
        if (tile[0].GetComponent<TileScript>().color == tile[1].GetComponent<TileScript>().color && tile[0].GetComponent<TileScript>().number == tile[1].GetComponent<TileScript>().number)
        {
            return true;
        }
        if (tile[0].GetComponent<TileScript>().isAnyJoker())
            return true;
        if (tile[1].GetComponent<TileScript>().isAnyJoker())
            return true;

        return false;
    }

    /// <summary>
    /// Scans only the first 15 holders, taking occupied ones two at a time in order and keeping the
    /// couples that isPairOf2 accepts; a board tile among them ends the check at once. With open
    /// set, enough pairs or an earlier opening places the pairs on pair lines and marks the seat as
    /// opened with pairs, and exactly 10 tiles also set opened20. Returns 0 in every case.
    /// </summary>
    public int CheckForPlace5PairsOf2(int playerID, bool open)
    {
        List<GameObject> auxList = new List<GameObject>();
        List<GameObject> listOfPairs = new List<GameObject>();

        for (int i = 0; i < tilesPerRow; i++)
        {
            if (handTileHolder[playerID][i].GetComponent<TileHolder>().tile != null)
            {
                if (handTileHolder[playerID][i].GetComponent<TileHolder>().tile.GetComponent<TileScript>().isHand == false)
                {
                    return 0;
                }
                auxList.Add(handTileHolder[playerID][i].GetComponent<TileHolder>().tile);
                if (auxList.Count == 2)
                {
                    if (isPairOf2(auxList))
                    {
                        listOfPairs.Add(auxList[0]);
                        listOfPairs.Add(auxList[1]);
                    }
                    auxList.Clear();
                }
            }
        }
        if (open)
        {
            if (listOfPairs.Count >= numOfPairsTarget * 2 || player[playerID].GetComponent<Player>().opened)
            {
                if (listOfPairs.Count == 10)
                {
                    player[playerID].GetComponent<Player>().opened20 = true;
                }
                placeOnLineBoard(listOfPairs, 2);
                player[playerID].GetComponent<Player>().opened = true;
                player[playerID].GetComponent<Player>().openedPair = true;
                if (playerID == 0)
                {
                    openText.text = "Add \nmore";
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Scores a seat's hand as laid out. Each row is split at empty holders into groups, with
    /// avoidTile left out. A group counts if isSequence (in either direction) or isPairOf3OrMore
    /// gives it a positive value and at least one hand tile would stay outside it. Example: red 5,
    /// 6, 7, a gap, then 9, 9, 9 in three colours gives 18 + 27 = 45 points and remaining 6.
    /// Returns remaining when countMode is set and points otherwise.
    /// </summary>
    public int CheckForSequences(int playerID, bool open, bool countMode, GameObject avoidTile)
    {


        List<List<GameObject>> sequences = new List<List<GameObject>>();
        int remaining = 0;
        List<int> typeList = new List<int>();

        int points = 0;
        for (int j = 0; j < 2; j++)
        {
            for (int i = tilesPerRow * j; i < tilesPerRow * (j + 1); )
            {
                List<GameObject> currentSequence = new List<GameObject>();
                while (i < tilesPerRow * (j + 1) && handTileHolder[playerID][i].GetComponent<TileHolder>().tile == null)
                {
                    i++;
                }

                while (i < tilesPerRow * (j + 1) && handTileHolder[playerID][i].GetComponent<TileHolder>().tile != null)
                {
                    if (handTileHolder[playerID][i].GetComponent<TileHolder>().tile != avoidTile)
                    {
                        currentSequence.Add(handTileHolder[playerID][i].GetComponent<TileHolder>().tile);
                    }
                    i++;
                }

                // isSequence is called again below to add its value; the first call has already
                // written the jokers' numbers.
                if (isSequence(currentSequence, true) > 0)
                {
                    if (getHandCount(playerID) - currentSequence.Count > 0)
                    {
                        points += isSequence(currentSequence, true);
                        sequences.Add(currentSequence);
                        remaining += currentSequence.Count;
                        typeList.Add(0);
                    }

                }
                else
                {
                    if (isPairOf3OrMore(currentSequence) > 0)
                    {
                        if (getHandCount(playerID) - currentSequence.Count > 0)
                        {
                            points += isPairOf3OrMore(currentSequence);
                            remaining += currentSequence.Count;
                            sequences.Add(currentSequence);
                            typeList.Add(1);
                        }
                    }
                }

            }
        }


        if (open)
        {
            // Opening needs the target total, all 21 tiles in groups, or an earlier opening, and
            // at least one tile must be left over to discard.
            if (points >= seqTargetPoints || remaining == 21 || player[playerID].GetComponent<Player>().opened == true)
            {
                if (remaining < getHandCount(playerID))
                {
                    // A seat that has not opened must have used the tile it took from a pile;
                    // otherwise checkIfCardWasUsed returns that tile with a penalty and goes back
                    // to DRAW.
                    if (player[playerID].GetComponent<Player>().opened || checkIfCardWasUsed(player[playerID].GetComponent<Player>().lastDiscardTakenCard, sequences))
                    {

                        // A seat that opened with pairs cannot add runs or sets.
                        if (player[playerID].GetComponent<Player>().opened == true && player[playerID].GetComponent<Player>().openedPair == true)
                        {
                            if (playerID == 0)
                            {
                                toastManager.showMessage(translation.sopenPair[translation.language]);
                            }
                            return 0;
                        }
                        player[playerID].GetComponent<Player>().opened = true;
                        if (playerID == 0)
                        {
                            setPlayer0(true);
                        }
                        if (remaining == 20)
                        {
                            player[playerID].GetComponent<Player>().opened20 = true;
                        }
                        // j tracks the position in sequences, so typeList, which was filled in
                        // step with it, gives the line type: 0 for a run, 1 for a set.
                        int j = -1;
                        foreach (List<GameObject> current in sequences)
                        {
                            j++;
                            if (getHandCount(playerID) - current.Count > 0)
                            {
                                placeOnLineBoard(current, typeList[j]);
                            }
                        }
                        CaltavelButton.gameObject.SetActive(false);
                        // Under "Kat" 1, the next opening must reach this total.
                        if (PlayerPrefs.GetInt("Kat") == 1 && (points > seqTargetPoints))
                        {
                            seqTargetPoints = points;
                        }
                        if (playerID == 0)
                            highLightPossibleIsle();
                        return countMode ? remaining : points;
                    }
                }
            }
            // Failure messages go to player 0 only: too few points, or else the taken pile tile
            // was not used.
            if (points < seqTargetPoints && remaining < 21)
            {
                if (playerID == 0)
                    toastManager.showMessage(translation.notEnoughPoints[translation.language]);
            }
            else
            {
                if (playerID == 0 && remaining < getHandCount(playerID))
                {
                    toastManager.showMessage(translation.didntUseDiscard[translation.language]);
                }
            }
        }

        if (countMode)
        {
            return remaining;
        }
        return points;
    }

    /// <summary>
    /// Player 0 ends the game by going out with all 21 tiles. The persisted "21" flag makes
    /// calculateFinalScores2 give player 0 -202 (or -404 after a joker discard) and skip the usual
    /// -101.
    /// </summary>
    public void endGameBy21()
    {
        PlayerPrefs.SetInt("21", 1);
        winner = 0;
        endTurn();
    }

    /// <summary>
    /// Checks whether player 0's hand, without the tile about to be thrown, is entirely in groups
    /// (remaining 21), and if so shows the prompt for ending by 21.
    /// </summary>
    public void listenFor21(GameObject tile)
    {
        int remaining = CheckForSequences(0, false, true, tile);
        Debug.Log(remaining);
        if(remaining == 21)
        {
            listen21.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Confirms that the tile taken from a pile appears in one of the opening groups; a null tile
    /// means none was taken and passes. When the tile is not found, it goes back with the 101-point
    /// penalty, couldntUsePrevPlayerDiscard is set, and the state returns to DRAW before false is
    /// returned. Callers must therefore not change state after a false result.
    /// </summary>
    private bool checkIfCardWasUsed(GameObject tile, List<List<GameObject>> lists)
    {
        couldntUsePrevPlayerDiscard = false;
        if (tile == null)
            return true;
        Debug.Log(" fefe " + tile.GetComponent<TileScript>().number);
        foreach (List<GameObject> group in lists)
        {
            foreach (GameObject groupTile in group)
            {
                if (groupTile == tile)
                {
                    return true;
                }
            }
        }
        moveCaltavelCardBack(tile != null);
        couldntUsePrevPlayerDiscard = true;
        changeStateTO(DRAW);
        return false;
    }

    /// <summary>
    /// Works like CheckForSequences but for pairs: only groups of exactly two tiles that ValidPair
    /// accepts (one joker allowed) count. remaining is the number of pairs, so it is doubled
    /// wherever it is compared with tiles. Opening needs numOfPairsTarget pairs or an earlier
    /// opening, at least one tile left over, and for an unopened seat the taken pile tile inside a
    /// pair. Returns 0 in every case.
    /// </summary>
    public int CheckForPairs(int playerID, bool open)
    {
        List<List<GameObject>> pairs = new List<List<GameObject>>();
        int remaining = 0;

        for (int j = 0; j < 2; j++)
        {
            for (int i = tilesPerRow * j; i < tilesPerRow * (j + 1);)
            {
                List<GameObject> currentPair = new List<GameObject>();

                while (i < tilesPerRow * (j + 1) && handTileHolder[playerID][i].GetComponent<TileHolder>().tile == null)
                {
                    i++;
                }
                while (i < tilesPerRow * (j + 1) && handTileHolder[playerID][i].GetComponent<TileHolder>().tile != null)
                {
                    currentPair.Add(handTileHolder[playerID][i].GetComponent<TileHolder>().tile);
                    i++;
                }
                if (ValidPair(currentPair, true))
                {

                    if (getHandCount(playerID) - currentPair.Count > 0)
                        pairs.Add(currentPair);

                }
            }
        }
        remaining = pairs.Count;
        if (open)
        {
            if (pairs.Count >= numOfPairsTarget || player[playerID].GetComponent<Player>().opened)
            {
                if (remaining * 2 < getHandCount(playerID))
                {
                    if (player[playerID].GetComponent<Player>().opened || checkIfCardWasUsed(player[playerID].GetComponent<Player>().lastDiscardTakenCard, pairs))
                    {
                        if (playerID == 0)
                        {
                            openText.text = "Add \nmore";
                        }
                        // A seat that opened with runs and sets may add pairs only after some seat
                        // has opened with pairs.
                        if (player[playerID].GetComponent<Player>().opened == true && player[playerID].GetComponent<Player>().openedPair == false
                            && player[0].GetComponent<Player>().openedPair == false && player[1].GetComponent<Player>().openedPair == false && player[2].GetComponent<Player>().openedPair == false
                            && player[3].GetComponent<Player>().openedPair == false)
                        {
                            toastManager.showMessage(translation.cantIslePairs[translation.language]);
                            return 0;
                        }
                        // openedPair is set only when this call is the opening itself, so later
                        // pair additions by a run opener do not mark it.
                        if (player[playerID].GetComponent<Player>().opened == false)
                            player[playerID].GetComponent<Player>().openedPair = true;
                        player[playerID].GetComponent<Player>().opened = true;
                        if (playerID == 0)
                        {
                            setPlayer0(true);
                        }
                        if (remaining * 2 == 20)
                        {
                            player[playerID].GetComponent<Player>().opened20 = true;
                        }
                        CaltavelButton.gameObject.SetActive(false);
                        foreach (List<GameObject> current in pairs)
                        {
                            if (getHandCount(playerID) - current.Count > 0)
                                placeOnLineBoard(current, 2);
                        }
                        if (PlayerPrefs.GetInt("Kat") == 1 && pairs.Count >= numOfPairsTarget)
                        {
                            numOfPairsTarget = pairs.Count + 1;
                        }
                        if (playerID == 0)
                            highLightPossibleIsle();
                        return 0;
                    }
                }
            }
            if (pairs.Count < numOfPairsTarget)
            {
                if (playerID == 0)
                    toastManager.showMessage(translation.notEnoughPairs[translation.language]);
            }
            else
            {
                if (playerID == 0 && remaining < getHandCount(playerID))
                {
                    toastManager.showMessage(translation.didntUseDiscard[translation.language]);
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Scores a set of 3 or 4 tiles in which every non-joker shares one number and has a different
    /// colour (used is indexed by the 1-based colour). The value is number × tile count, so a joker
    /// counts as the shared number: 8, 8, joker gives 24. Other sizes and mismatches give 0, and a
    /// group made only of jokers gives a negative value, which the callers' positive test rejects.
    /// </summary>
    public int isPairOf3OrMore(List<GameObject> tile)
    {
        int value = -1;
        bool[] used = new bool[5];
        if (tile.Count > 4)
        {
            return 0;
        }
        if (tile.Count > 2)
        {
            for (int i = 0; i < tile.Count; i++)
            {
                if (!tile[i].GetComponent<TileScript>().isJoker)
                {
                    if (value == -1)
                    {
                        value = tile[i].GetComponent<TileScript>().number;
                    }
                    else
                    {
                        if (value != tile[i].GetComponent<TileScript>().number)
                            return 0;
                    }
                    if (used[tile[i].GetComponent<TileScript>().color])
                        return 0;
                    used[tile[i].GetComponent<TileScript>().color] = true;
                }
            }
            return value * tile.Count;
        }
        return 0;
    }

    /// <summary>
    /// Scores a one-colour run of 3 or more tiles as the sum of its numbers, or returns 0. The
    /// start number comes from the last non-joker as number minus position, and the check fails if
    /// any non-joker's number is not above its position. Jokers then get the number for their slot
    /// written into them. Example: red 4, joker, 6 starts at 4, the joker becomes 5, and the result
    /// is 15. Failing that, the reversed list is tried once, so 9, 8, 7 scores 24.
    /// </summary>
    public int isSequence(List<GameObject> tile, bool checkForInv)
    {
        if (tile.Count > 2)
        {
            int startInc = -1;
            int currentColor = -1;
            int cnt = 0;
            bool ok = false;
            for (int i = 0; i < tile.Count; i++)
            {
                if (!tile[i].GetComponent<TileScript>().isJoker)
                {
                    if (tile[i].GetComponent<TileScript>().number <= i)
                    {
                        ok = true;
                        break;
                    }
                    startInc = tile[i].GetComponent<TileScript>().number - i;
                    currentColor = tile[i].GetComponent<TileScript>().color;
                }
            }
            if (ok == false)
            {
                for (int i = 0; i < tile.Count; i++)
                {
                    if (tile[i].GetComponent<TileScript>().isJoker)
                    {
                        tile[i].GetComponent<TileScript>().number = startInc + i;
                    }
                }

                for (int i = 0; i < tile.Count; i++)
                {
                    // Example: 12, 13, joker sets the joker to 14, and the check fails at the
                    // third step because 14 is above 13.
                    if (startInc > MAX_VALUE)
                    {
                        ok = true;
                        break;
                    }
                    if (!tile[i].GetComponent<TileScript>().isJoker && tile[i].GetComponent<TileScript>().number != startInc)
                    {
                        ok = true;
                        break;
                    }
                    if (!tile[i].GetComponent<TileScript>().isJoker && tile[i].GetComponent<TileScript>().color != currentColor)
                    {
                        ok = true;
                        break;
                    }
                    cnt += startInc;
                    startInc++;
                }
            }
            if (ok == false && cnt > 0)
            {
                return cnt;
            }
            if (checkForInv)
            {
                List<GameObject> inverseList = new List<GameObject>();
                for (int i = tile.Count - 1; i >= 0; i--)
                {
                    inverseList.Add(tile[i]);
                }
                int result = isSequence(inverseList, false);
                if (result > 0)
                    return result;
            }
        }
        return 0;
    }

    /// <summary>
    /// Moves a group onto the first empty line of the right size, consuming the list by removing
    /// each placed tile from index 0. Type 2 puts two tiles on each empty two-slot line until count
    /// / 2 lines are filled. Type 0 makes the run ascending and puts each tile in slot number - 1,
    /// so 4, 5, 6 fills slots 3 to 5. Type 1 fills a 13-slot line from the left.
    /// </summary>
    public void placeOnLineBoard(List<GameObject> tile, int type)
    {

        if (type == 2)
        {
            int targetPairs = tile.Count / 2;
            int actual = 0;
            Debug.Log(targetPairs);
            foreach (GameObject child in line)
            {
                if (child.GetComponent<LineBoard>().isEmpty() && child.GetComponent<LineBoard>().size == 2)
                {
                    actual++;

                    if (actual <= targetPairs)
                    {
                        for (int k = 0; k < 2; k++)
                        {
                            tile[0].GetComponent<TileScript>().MoveOnThisTileHolder(child.GetComponent<LineBoard>().tileHolder[k], true);
                            tile.RemoveAt(0);
                        }

                    }
                    else
                    {
                        return;
                    }
                }
            }
        }
        if (type == 0)
        {
            if (tile.Count == 0)
                return;
            // Only the first two numbers decide the direction; jokers already carry their numbers
            // from isSequence.
            if (tile[0].GetComponent<TileScript>().number > tile[1].GetComponent<TileScript>().number)
            {
                tile.Reverse();
            }
            foreach (GameObject child in line)
            {
                if (child.GetComponent<LineBoard>().isEmpty() && child.GetComponent<LineBoard>().size == MAX_VALUE)
                {
                    int startInc = tile[0].GetComponent<TileScript>().number - 1;

                    int nr = tile.Count;
                    for (int k = startInc; k < startInc + nr; k++)
                    {
                        tile[0].GetComponent<TileScript>().MoveOnThisTileHolder(child.GetComponent<LineBoard>().tileHolder[k], true);
                        tile.RemoveAt(0);
                    }
                    return;
                }
            }
        }
        if (type == 1)
        {
            if (tile.Count == 0)
                return;
            foreach (GameObject child in line)
            {
                if (child.GetComponent<LineBoard>().isEmpty() && child.GetComponent<LineBoard>().size == MAX_VALUE)
                {
                    int nr = tile.Count;
                    for (int k = 0; k < nr; k++)
                    {
                        tile[0].GetComponent<TileScript>().MoveOnThisTileHolder(child.GetComponent<LineBoard>().tileHolder[k], true);
                        tile.RemoveAt(0);
                    }
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Stores the mode for ShowPlayerCards and shows the inactive mode's button at half opacity.
    /// </summary>
    public void changeMode(int mode)
    {
        hideable.SetActive(true);
        buttonMode = mode;
        if (buttonMode == 0)
        {
            handMode.GetComponent<Image>().color = new Color(1, 1, 1, 1.0f);
            openMode.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
        }
        else
        {
            handMode.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            openMode.GetComponent<Image>().color = new Color(1, 1, 1, 1f);
        }
    }

    /// <summary>
    /// Seat 0's label shows the stored "name", or "You" when none is stored.
    /// </summary>
    public void SetNames()
    {
        if (PlayerPrefs.HasKey("name"))
        {
            playerName[0].text = PlayerPrefs.GetString("name");
        }
        else
        {
            playerName[0].text = "You";
        }
    }

    /// <summary>
    /// Moves player 0's tiles to the board, one per isle call, until none fit. It plays the drop
    /// sound when more than one tile moved and then refreshes the highlights.
    /// </summary>
    public void player0Isle()
    {
        int i = 0;
        while (isle(0))
        {
            i++;
        }
        if (i > 1)
        {
            PlaySound("tileDrop");
        }
        highLightPossibleIsle();
        
    }

    /// <summary>
    /// Tints each of player 0's hand tiles that fits some empty board holder, whatever the
    /// difficulty. checkGridTileHolder may move the tile, so it is put back at its holder's
    /// position afterwards.
    /// </summary>
    public void high2()
    {
        
            List<GameObject> tiles = player[0].GetComponent<Player>().tile;
            GameObject[] grid = GameObject.FindGameObjectsWithTag("tileHolderBoard");
            for (int i = 0; i < tiles.Count; i++)
            {
                tiles[i].GetComponent<Image>().color = Color.white;
                if (tiles[i].GetComponent<TileScript>().isHand)
                {
                    Vector3 init = tiles[i].GetComponent<TileScript>().tileHolder.transform.position;
                    for (int j = 0; j < grid.Length; j++)
                    {
                        if (grid[j].GetComponent<TileHolder>().tile == null)
                        {
                            if (tiles[i].GetComponent<TileScript>().checkGridTileHolder(grid[j], false, true))
                            {
                                tiles[i].GetComponent<UnityEngine.UI.Image>().color = highLightColor;
                            }

                        }
                    }
                    tiles[i].transform.position = init;
                }
            }

    }

    

    /// <summary>
    /// Same tinting for player 0, done only when the stored difficulty is 0 and dif is 0, and
    /// stopping at the first fitting holder for each tile. Every tile in the list is reset to white
    /// first.
    /// </summary>
    public void highLightPossibleIsle()
    {
        if (PlayerPrefs.GetInt("difficulty") == 0)
        {
            List<GameObject> tiles = player[0].GetComponent<Player>().tile;
            GameObject[] grid = GameObject.FindGameObjectsWithTag("tileHolderBoard");
            for (int i = 0; i < tiles.Count; i++)
            {
                tiles[i].GetComponent<Image>().color = Color.white;
                if (tiles[i].GetComponent<TileScript>().isHand)
                {
                    Vector3 init = tiles[i].GetComponent<TileScript>().tileHolder.transform.position;
                    for (int j = 0; j < grid.Length; j++)
                    {
                        if (grid[j].GetComponent<TileHolder>().tile == null)
                        {
                            if (tiles[i].GetComponent<TileScript>().checkGridTileHolder(grid[j], false, true))
                            {
                                if (dif == 0)
                                    tiles[i].GetComponent<UnityEngine.UI.Image>().color = highLightColor;
                                break;
                            }

                        }
                    }
                    tiles[i].transform.position = init;
                }
            }
        }
    }

    /// <summary>
    /// For a hand tile, shows and tints the background of each empty board holder it fits
    /// (difficulty 0 only); resetHoldersColor hides these backgrounds again.
    /// </summary>
    public void showPossibleBoardHolders(GameObject tile)
    {
        GameObject[] grid = GameObject.FindGameObjectsWithTag("tileHolderBoard");
        if (tile.GetComponent<TileScript>().isHand)
        {
            Vector3 init = tile.GetComponent<TileScript>().tileHolder.transform.position;
            for (int j = 0; j < grid.Length; j++)
            {
                if (grid[j].GetComponent<TileHolder>().tile == null)
                {
                    if (tile.GetComponent<TileScript>().checkGridTileHolder(grid[j], false, true) && dif == 0)
                    {
                        grid[j].transform.GetChild(0).GetComponent<Image>().color = highLightColor;
                        grid[j].transform.GetChild(0).GetComponent<Image>().enabled = true;
                    }

                }
            }
            tile.transform.position = init;
        }
    }

    public void resetHoldersColor()
    {
        GameObject[] grid = GameObject.FindGameObjectsWithTag("tileHolderBoard");

        for (int j = 0; j < grid.Length; j++)
        {
            grid[j].transform.GetChild(0).GetComponent<Image>().enabled = false;
            grid[j].transform.GetChild(0).GetComponent<Image>().color = Color.white;
        }

    }

    /// <summary>
    /// Moves at most one tile and reports whether it did, so callers loop. It refuses unless the
    /// seat is the current one, is in PLACE, has opened, and would keep more than one tile. The
    /// first hand tile that checkGridTileHolder accepts for an empty holder is put back at its
    /// position, then animated there at once for player 0 or queued in isleQueue for computer
    /// seats, and parented to that holder.
    /// </summary>
    public bool isle(int playerID)
    {
        Debug.Log(getHandCount(currentPlayerID));
        if (getHandCount(currentPlayerID) <= 1)
        {
            return false;
        }
        if (STATE != PLACE || player[playerID].GetComponent<Player>().opened == false)
        {
            return false;
        }
        if (currentPlayerID != playerID)
        {
            return false;
        }


        List<GameObject> tiles = player[playerID].GetComponent<Player>().tile;
        GameObject[] grid = GameObject.FindGameObjectsWithTag("tileHolderBoard");
        for (int i = 0; i < tiles.Count; i++)
        {
            if (tiles[i].GetComponent<TileScript>().isHand)
            {
                Vector3 init = tiles[i].GetComponent<TileScript>().tileHolder.transform.position;
                for (int j = 0; j < grid.Length; j++)
                {
                    if (grid[j].GetComponent<TileHolder>().tile == null)
                    {
                        if (tiles[i].GetComponent<TileScript>().checkGridTileHolder(grid[j], false, false))
                        {
                            tiles[i].transform.position = init;
                            if (playerID == 0)
                            {
                                tiles[i].GetComponent<Image>().color = Color.white;
                                tiles[i].GetComponent<TileScript>().startAnimate(grid[j].transform.position);
                            }
                            else
                            {
                                Pair<GameObject, Vector3> val = new Pair<GameObject, Vector3>(tiles[i], grid[j].transform.position);
                                isleQueue.Add(val);
                            }
                            tiles[i].transform.SetParent(grid[j].transform);
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    

    /// <summary>
    /// Ends the hand: scores it, shows the ranking panel above everything, and shows an
    /// interstitial ad. While rounds remain ("current" below "games"), the continue button is
    /// enabled. After the last round the button reads "Game over", analytics records a win or a
    /// loss, and a win by player 0 pays out and reports progress.
    /// </summary>
    public void endTurn()
    {
        for (int i = 0; i < 4; i++)
        {
            Debug.Log("mana " + i + " " + getHandValue(i));
        }

        GameObject endScreens = GameObject.Find("Game End Screens");
        endScreens.transform.SetAsLastSibling();
        endScreens.transform.GetChild(2).transform.GetChild(1).transform.GetChild(4).gameObject.SetActive(false);
        calculateFinalScores2();
        displayWinner();
        adManager.showInterstitialAd();

        if (PlayerPrefs.GetInt("current") < PlayerPrefs.GetInt("games"))
        {
            continueButton.interactable = true;
        }
        else
        {
            continueButton.transform.GetChild(0).GetComponent<Text>().text = "Game over";
            int room = PlayerPrefs.GetInt("room");
            int rounds = PlayerPrefs.GetInt("games");
            if (winner == 0)
            {
                mixpanel.Mixpanel.Track("Won a game");
                // The prize is twice the stored bet; it is added to gold and to experience, and
                // the new experience total is reported to the leaderboard.
                int prize = 2 * PlayerPrefs.GetInt("bet");
                PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") + prize);
                toastManager.showMessage(translation.youWon[translation.language] + prize + translation.coins[translation.language]);
                
                int experience = (PlayerPrefs.HasKey("exp") ? PlayerPrefs.GetInt("exp") : 0);
                PlayerPrefs.SetInt("exp", experience + prize);
                Social.ReportScore(PlayerPrefs.GetInt("exp"), GPGSIds.leaderboard_total_point, (bool success) =>
                {
                });
                // Room win counts drive the achievement percentages: ×10 reaches 100 at 10 wins,
                // and ×2 reaches 100 at 50 wins.
                addGamesInRoom(room);
                if (room == 1)
                {
                    Social.ReportProgress(GPGSIds.achievement_win_10_game_in_room_1, 10 * getGamesPlayedInRoom(room), (bool success) =>
                    {
                    });
                    Social.ReportProgress(GPGSIds.achievement_win_50_game_in_room_1, 2 * getGamesPlayedInRoom(room), (bool success) =>
                    {
                    });
                }
                if(room == 2)
                {
                    Social.ReportProgress(GPGSIds.achievement_win_10_game_in_room_2, 10 * getGamesPlayedInRoom(room), (bool success) =>
                    {
                    });
                    Social.ReportProgress(GPGSIds.achievement_win_50_game_in_room_2, 2 * getGamesPlayedInRoom(room), (bool success) =>
                    {
                    });
                }
                if (room == 3)
                {
                    Social.ReportProgress(GPGSIds.achievement_win_10_game_in_room_3, 10 * getGamesPlayedInRoom(room), (bool success) =>
                    {
                    });
                    Social.ReportProgress(GPGSIds.achievement_win_50_game_in_room_3, 2 * getGamesPlayedInRoom(room), (bool success) =>
                    {
                    });
                }
                if (room == 4)
                {
                    Social.ReportProgress(GPGSIds.achievement_win_10_game_in_room_4, 10 * getGamesPlayedInRoom(room), (bool success) =>
                    {
                    });
                    Social.ReportProgress(GPGSIds.achievement_win_50_game_in_room_4, 2 * getGamesPlayedInRoom(room), (bool success) =>
                    {
                    });
                }
            }
            else
            {
                mixpanel.Mixpanel.Track("Lost a game!");
            }
            

            // Finishing a 5- or 7-round game in rooms 1 to 4 completes the matching achievement
            // whatever the result.
            if (rounds == 5 && room == 1)
            {
                Social.ReportProgress(GPGSIds.achievement_finish_5_round_game_in_room_1, 100, (bool success) =>
                {
                });
            }
            if (rounds == 5 && room == 2)
            {
                Social.ReportProgress(GPGSIds.achievement_finish_5_round_game_in_room_2, 100, (bool success) =>
                {
                });
            }
            if (rounds == 5 && room == 3)
            {
                Social.ReportProgress(GPGSIds.achievement_finish_5_round_game_in_room_3, 100, (bool success) =>
                {
                });
            }
            if (rounds == 5 && room == 4)
            {
                Social.ReportProgress(GPGSIds.achievement_finish_5_round_game_in_room_4, 100, (bool success) =>
                {
                });
            }
            if (rounds == 7 && room == 1)
            {
                Social.ReportProgress(GPGSIds.achievement_finish_7_round_game_in_room_1, 100, (bool success) =>
                {
                });
            }
            if (rounds == 7 && room == 2)
            {
                Social.ReportProgress(GPGSIds.achievement_finish_7_round_game_in_room_2, 100, (bool success) =>
                {
                });
            }
            if (rounds == 7 && room == 3)
            {
                Social.ReportProgress(GPGSIds.achievement_finish_7_round_game_in_room_3, 100, (bool success) =>
                {
                });
            }
            if (rounds == 7 && room == 4)
            {
                Social.ReportProgress(GPGSIds.achievement_finish_7_round_game_in_room_4, 100, (bool success) =>
                {
                });
            }
        }
    }

    /// <summary>
    /// Wins are stored per room under "room" plus the room number; returns 0 when none are stored.
    /// </summary>
    private int getGamesPlayedInRoom(int room)
    {
        if (PlayerPrefs.HasKey("room" + room))
            return PlayerPrefs.GetInt("room" + room);
        return 0;
    }


    private void addGamesInRoom(int room)
    {
        int cnt = getGamesPlayedInRoom(room);
        PlayerPrefs.SetInt("room" + room, cnt + 1);
    }

    /// <summary>
    /// Advances the round counter that BeginGame uses to choose the first seat, then loads the game
    /// scene.
    /// </summary>
    public void startNext()
    {
        PlayerPrefs.SetInt("current", PlayerPrefs.GetInt("current") + 1);
        SceneManager.LoadScene("Game");
    }

    /// <summary>
    /// Adds this hand's scores to the totals, where lower totals rank higher. A seat still holding
    /// 21 tiles scores 202; otherwise it scores its hand value, doubled if it opened with pairs.
    /// The first seat with no tiles gets -101 unless the game ended by 21. That bonus is doubled if
    /// the finisher opened with pairs and doubled again if the last discard was a joker, so both
    /// give -404. With any doubling, each seat that never opened scores 404 instead.
    /// </summary>
    public void calculateFinalScores2()
    {

        int finisher = getPlayerWith0Tiles();
        if(finisher == 0)
        {
            Social.ReportProgress(GPGSIds.achievement_finish_your_all_tiles, 100, (bool success) =>
            {
            });
        }
        int[] scores = new int[4];
        for (int i = 0; i < 4; i++)
        {
            if (getHandCount(i) == 21)
                scores[i] = 202;
            else
            {
                scores[i] = getHandValue(i);
                if (player[i].GetComponent<Player>().openedPair)
                    scores[i] *= 2;
                
            }

        }

        if (finisher != -1)
        {
            if (PlayerPrefs.GetInt("21") != 1)
                scores[finisher] = -101;
            if (finisher == 0)
            {
                int experience = (PlayerPrefs.HasKey("exp") ? PlayerPrefs.GetInt("exp") : 0);
                experience += 1;
                PlayerPrefs.SetInt("exp", experience);
            }

            int multiplyChange = 1;
            if (player[finisher].GetComponent<Player>().openedPair)
            {
                multiplyChange *= 2;
            }
            if (lastDiscardedJoker)
            {
                if (finisher == 0)
                    Social.ReportProgress(GPGSIds.achievement_finish_game_with_joker, 100, (bool success) =>
                    {
                    });
                multiplyChange *= 2;
            }
            if (multiplyChange > 1)
            {
                scores[finisher] *= multiplyChange;
                for (int i = 0; i < 4; i++)
                {
                    if (player[i].GetComponent<Player>().opened == false)
                    {
                        scores[i] = 404;
                    }
                }
            }
        }
        for (int i = 0; i < 4; i++)
        {
            Debug.Log(scores[i] + " " + player[i].GetComponent<Player>().points);
            // Going out by 21 overrides player 0's score whatever the loop index: -202, or -404
            // after a joker discard.
            if (PlayerPrefs.GetInt("21") == 1)
            {
                scores[0] = -202;
                if (lastDiscardedJoker)
                    scores[0] = -404;
            }
            player[i].GetComponent<Player>().points += scores[i];
        }
        sortByScores(true);
        for (int i = 0; i < 4; i++)
        {
            // Totals are persisted so that initialiseScoreTable can load them in the next round.
            PlayerPrefs.SetInt("Player" + i, player[i].GetComponent<Player>().points);
        }

    }
    /// <summary>
    /// Selection by ascending points. Each pass picks the lowest unused seat, with ties going to
    /// the lower seat number, and writes it to the next row of the ranking table; the first pick
    /// becomes winner.
    /// </summary>
    void sortByScores(bool giveGold)
    {
        bool[] usedUp = new bool[4];
        for (int i = 0; i < 4; i++)
        {
            int bestValue = int.MaxValue;
            int best = -1;
            for (int j = 0; j <= 3; j++)
            {
                if (usedUp[j] == false)
                {
                    if (player[j].GetComponent<Player>().points < bestValue)
                    {
                        best = j;
                        bestValue = player[j].GetComponent<Player>().points;
                    }
                }
            }
            usedUp[best] = true;
            topName[i].GetComponent<Text>().text = playerName[best].text;
            topScore[i].GetComponent<Text>().text = "" + player[best].GetComponent<Player>().points;
            if (i == 0)
            {
                winner = best;
            }
        }
    }

    /// <summary>
    /// Returns the lowest seat with an empty hand, or -1.
    /// </summary>
    private int getPlayerWith0Tiles()
    {
        for (int i = 0; i < 4; i++)
        {
            if (getHandCount(i) == 0)
            {
                return i;
            }
        }
        return -1;
    }

    void displayWinner()
    {
        if (winner == 0)
        {
            PlaySound(SOUND_WIN);
        }
        showScores(true);
    }

    public void showScores(bool mode)
    {
        if (mode)
        {
            finalScorePanel.SetActive(true);
        }
        else
        {
            finalScorePanel.SetActive(false);
        }
    }

    public void hideWinner()
    {
        won.SetActive(false);
        lost.SetActive(false);

    }

    /// <summary>
    /// Reloads the current scene; Update calls it once all four seats have opened with pairs.
    /// </summary>
    public void playAgain()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void goToMainMenu()
    {
        SceneManager.LoadScene("Menu");
    }

    /// <summary>
    /// Plays newSound[ID]; SOUND_WIN is 2, so the array needs at least three clips.
    /// </summary>
    public void PlaySound(int ID)
    {
        audioSource.clip = newSound[ID];
        audioSource.Play();
    }

    /// <summary>
    /// Stores the "newGame" flag and returns to the menu scene.
    /// </summary>
    public void startNewGame()
    {
        PlayerPrefs.SetInt("newGame", 1);
        SceneManager.LoadScene("Menu");
    }

}
