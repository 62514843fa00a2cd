using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps the settings that the Game scene reads ("time", "Kat", "difficulty", "games") and starts a
/// series in one of the five rooms, taking the stake from the player's gold.
/// </summary>
public class MenuManager : MonoBehaviour
{
    public Text gold;
    public Text roundCount;
    /// <summary>
    /// One entry per room: the stake (the room's bet times the rounds) and the win (twice the stake).
    /// </summary>
    public Text[] stake;
    public Text[] prize;
    public GameObject setBetScreen;
    public ToastManager toast;

    private int[] roomBet = { 10, 50, 100, 500, 1000 };
    private int startingGold = 500;
    private int rounds;

    string[] sNoGold = { "Not enough gold!", "Yeterli altınınız yok!", "Nicht genug Gold!", "لا يوجد ذهب كاف" };

    void Start()
    {
        if (!PlayerPrefs.HasKey("gold"))
        {
            PlayerPrefs.SetInt("gold", startingGold);
        }
        rounds = PlayerPrefs.HasKey("games") ? PlayerPrefs.GetInt("games") : 1;
        // Set by GameManager.startNewGame: the menu opens where a new series is chosen.
        if (PlayerPrefs.GetInt("newGame") == 1)
        {
            PlayerPrefs.SetInt("newGame", 0);
            setBetScreen.SetActive(true);
        }
        showStakes();
    }

    // Gold also changes through the gift, the video and the shop, so it is shown every frame.
    void Update()
    {
        gold.text = PlayerPrefs.GetInt("gold").ToString();
    }

    /// <summary>
    /// 1 is fast and 3 is slow, as TileScript and GameManager read "time".
    /// </summary>
    public void setSpeed(int time)
    {
        PlayerPrefs.SetInt("time", time);
    }

    /// <summary>
    /// 0 normal, 1 folding.
    /// </summary>
    public void setMode(int kat)
    {
        PlayerPrefs.SetInt("Kat", kat);
    }

    /// <summary>
    /// 0 easy, 1 hard.
    /// </summary>
    public void setDifficulty(int difficulty)
    {
        PlayerPrefs.SetInt("difficulty", difficulty);
    }

    public void setRounds(int games)
    {
        rounds = games;
        showStakes();
    }

    void showStakes()
    {
        roundCount.text = rounds.ToString();
        for (int i = 0; i < 5; i++)
        {
            stake[i].text = (roomBet[i] * rounds).ToString();
            prize[i].text = (2 * roomBet[i] * rounds).ToString();
        }
    }

    /// <summary>
    /// Rooms are numbered from 1. The stake is taken and a new series starts at game 1 with the
    /// last series' scores cleared; without enough gold a toast says so and nothing starts.
    /// </summary>
    public void playRoom(int room)
    {
        int cost = roomBet[room - 1] * rounds;
        int value = PlayerPrefs.GetInt("gold");
        if (value < cost)
        {
            toast.showMessage(sNoGold[PlayerPrefs.GetInt("Language")]);
            return;
        }
        PlayerPrefs.SetInt("gold", value - cost);
        PlayerPrefs.SetInt("room", room);
        PlayerPrefs.SetInt("bet", cost);
        PlayerPrefs.SetInt("games", rounds);
        PlayerPrefs.SetInt("current", 1);
        for (int i = 0; i < 4; i++)
        {
            PlayerPrefs.DeleteKey("Player" + i);
        }
        SceneManager.LoadScene("Game");
    }
}
