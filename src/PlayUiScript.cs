using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

/// <summary>
/// Handlers for the Play Games buttons, all routed through the PlayGamesScript singleton. The
/// sign-in button toggles between sign-in and sign-out. The achievements and leaderboard buttons
/// only sign in when the player is not authenticated, so the player must press again to open the
/// screen.
/// </summary>
public class PlayUiScript : MonoBehaviour 
{
    public void Pressed_SignIn()
    {
        // Authentication is checked on the platform itself, not on the stored sign-in flag.
        if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
        {
            PlayGamesScript.Instance.SignOut();
        }
        else
        {
            PlayGamesScript.Instance.SignIn();
        }
    }

    public void Pressed_ShowAchievementsUI()
    {
        if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
        {
            PlayGamesScript.Instance.ShowAchievementsUI();
        }
        else
        {
            PlayGamesScript.Instance.SignIn();
        }
    }

    public void Pressed_ShowEndlessLeaderboard()
    {
        if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
        {
            PlayGamesScript.Instance.ShowLeaderboardsUI();
        }
        else
        {
            PlayGamesScript.Instance.SignIn();
        }
    }
}
