/*
 * Starts Google Play Games services and signs the user in. It then copies the player's all-time
 * public leaderboard score into the exp preference. Two public methods open the achievements and
 * leaderboard screens.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;


public class acvManager : MonoBehaviour
{
    public ToastManager toast;
    void Start()
    {
        // The platform is initialized and activated before SignIn, so that Social.localUser goes
        // through Play Games.
        PlayGamesPlatform.InitializeInstance(new PlayGamesClientConfiguration.Builder().Build());
        PlayGamesPlatform.Activate();
        SignIn();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void SignIn()
    {
        Social.localUser.Authenticate((bool success) => {
            // This score request runs whether or not authentication succeeded.
            PlayGamesPlatform.Instance.LoadScores(GPGSIds.leaderboard_total_point,LeaderboardStart.PlayerCentered,100,LeaderboardCollection.Public,LeaderboardTimeSpan.AllTime,(LeaderboardScoreData data)=> {
                PlayerPrefs.SetInt("exp", (int)data.PlayerScore.value);
            });
            
        });
    }

    public void showACV()
    {
        Social.ShowAchievementsUI();
    }

    public void showLEADS()
    {
        Social.ShowLeaderboardUI();
    }
}
