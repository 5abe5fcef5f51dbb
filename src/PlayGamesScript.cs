/*
 * Connects the game to Google Play Games for sign-in, achievements and the leaderboard. Start
 * publishes the singleton, activates the platform with a default configuration and signs in again
 * if an earlier sign-in was recorded. A successful sign-in reports every completed local
 * achievement and the record score, then sets the sign-in flag. A failed sign-in or a sign-out
 * clears the flag. GooglePrevAndIconROUTINE writes that flag to PlayerData_Main after a short
 * delay and, outside gameplay, mirrors it on the settings icon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class PlayGamesScript : MonoBehaviour
{

    /// <summary>
    /// Assigned in Start, not Awake, so other scripts see null until this Start has run; a second
    /// instance overwrites it.
    /// </summary>
    public static PlayGamesScript Instance { get; private set; }

    void Start()
    {
		Instance = this;

		PlayGamesClientConfiguration configuration = new PlayGamesClientConfiguration.Builder().Build();

        // Debug.
        PlayGamesPlatform.DebugLogEnabled = true;

        // Initialize the Play Games instance with the custom configuration.
        PlayGamesPlatform.InitializeInstance(configuration);

        // Activate the Play Games platform.
        PlayGamesPlatform.Activate();

        // Runs after Activate, so Social.localUser used by SignIn goes through Play Games.
        AutoSignIn();
    }
    
    public void AutoSignIn() {
    	// Reads a flag that only GooglePrevAndIconROUTINE writes, from sign-in and sign-out
    	// results.
    	if(PlayerData_Main.Instance.player_Google_PreviouslySignedIn) {
    		PlayGamesScript.Instance.SignIn();
    	}
    }

    public void testUnlockAchivement()
    {
        // Unlocks the same ID that CheckAndUnlockAllAchievements uses for achievement 100.
        PlayGamesScript.Instance.UnlockAchievement("CgkIjOnKhvsFEAIQAQ");
    }
    
    // Call this to toggle UI
    public void GooglePrevAndIcon(bool isActive) {
    	// Runs as a coroutine, so callers such as the sign-in callback return at once.
    	StartCoroutine(GooglePrevAndIconROUTINE(isActive));
    	
    }
    
    public IEnumerator GooglePrevAndIconROUTINE(bool isActive) {
    	// Each call waits 0.2 s on its own, so overlapping calls finish in the order they were
    	// made and the last one sets the flag.
    	yield return new WaitForSeconds(0.2f);
    	
    	// Was game played previously and player is signed in via external popup?
    	PlayerData_Main.Instance.player_Google_PreviouslySignedIn = isActive;
    	
    	// Update icon for main menu ONLY
    	if(PlayerData_InGame.Instance == null) {
    		// Polls every 0.3 s until the menu stats object exists; if it never appears, this
    		// coroutine keeps waiting and the icon is never updated.
    		while(Phone_Stats_Script.Instance == null) {
    			yield return new WaitForSeconds(0.3f);
    		}
    		Phone_Stats_Script.Instance.menuBackAnimsScriptHolder.popUpSettingsScriptHolder.objGooglePlayObjHolder_ON.SetActive(isActive);
    	}
    	
    }

    public void SignOut()
    {
        PlayGamesPlatform.Instance.SignOut();
		// Clearing the flag stops AutoSignIn from signing in on the next Start.
		GooglePrevAndIcon (false);
    }

    public void SignIn()
    {
        Social.localUser.Authenticate((bool success) => {
        
            // Handle success or failure
            if (success) {
				
            	// Move things to method to call from continous login
            	StartCoroutine(CheckAndUnlockAllAchievements());
            	
            	// Add score to leaderboard
				PlayGamesScript.Instance.AddScoreToLeaderboard("CgkIjOnKhvsFEAIQAw", PlayerData_Main.Instance.player_Score_Record);
				
				GooglePrevAndIcon(true);
				
			}            
            else { 
            	
            	// A failed or cancelled sign-in also clears the flag, so the automatic sign-in
            	// stops until a manual sign-in succeeds.
            	GooglePrevAndIcon(false);
            	
            }
        });
    }

    public void UnlockAchievement(string id)
    {
        // report progress
        Social.ReportProgress(id, 100.0f, (bool success) => {
            // handle success or failure
        });
    }

    public void IncrementAchievement(string id, int stepsToIncrement)
    {
        // Adds steps to an incremental achievement; the result is ignored, so failures are silent.
        PlayGamesPlatform.Instance.IncrementAchievement(id, stepsToIncrement, (bool success) => {
            // eg. maybe show a notification or saved game status
        });
    }

    public void ShowAchievementsUI()
    {
        Social.ShowAchievementsUI();
    }

    /// <summary>
    /// Walks AchievementsArr and reports only completed entries, mapping local IDs 100 through 172
    /// to their Play Games IDs. Re-reporting an already unlocked achievement is harmless, which
    /// lets this run on every sign-in.
    /// </summary>
    IEnumerator CheckAndUnlockAllAchievements()
    {
        foreach (Achievement achievement in AchievementManager.Instance.AchievementsArr)
        {
            // Yields one frame before each entry, so an array of N achievements takes at least N
            // frames to process.
            yield return null;
            if (achievement.completed == true)
            {
                switch (achievement.AchievementID)
                {
                    case 100: UnlockAchievement("CgkIjOnKhvsFEAIQAQ"); break;
                    case 101: UnlockAchievement("CgkIjOnKhvsFEAIQAg"); break;
                    case 102: UnlockAchievement("CgkIjOnKhvsFEAIQBA"); break;
                    case 103: UnlockAchievement("CgkIjOnKhvsFEAIQBQ"); break;
                    case 104: UnlockAchievement("CgkIjOnKhvsFEAIQBg"); break;
                    case 105: UnlockAchievement("CgkIjOnKhvsFEAIQBw"); break;
                    case 106: UnlockAchievement("CgkIjOnKhvsFEAIQCA"); break;
                    case 107: UnlockAchievement("CgkIjOnKhvsFEAIQCQ"); break;
                    case 108: UnlockAchievement("CgkIjOnKhvsFEAIQCg"); break;
                    case 109: UnlockAchievement("CgkIjOnKhvsFEAIQCw"); break;
                    case 110: UnlockAchievement("CgkIjOnKhvsFEAIQDA"); break;
                    case 111: UnlockAchievement("CgkIjOnKhvsFEAIQDQ"); break;
                    case 112: UnlockAchievement("CgkIjOnKhvsFEAIQDg"); break;
                    case 113: UnlockAchievement("CgkIjOnKhvsFEAIQDw"); break;
                    case 114: UnlockAchievement("CgkIjOnKhvsFEAIQEA"); break;
                    case 115: UnlockAchievement("CgkIjOnKhvsFEAIQEQ"); break;
                    case 116: UnlockAchievement("CgkIjOnKhvsFEAIQEg"); break;
                    case 117: UnlockAchievement("CgkIjOnKhvsFEAIQEw"); break;
                    case 118: UnlockAchievement("CgkIjOnKhvsFEAIQFA"); break;
                    case 119: UnlockAchievement("CgkIjOnKhvsFEAIQFQ"); break;
                    case 120: UnlockAchievement("CgkIjOnKhvsFEAIQFg"); break;
                    case 121: UnlockAchievement("CgkIjOnKhvsFEAIQFw"); break;
                    case 122: UnlockAchievement("CgkIjOnKhvsFEAIQGA"); break;
                    case 123: UnlockAchievement("CgkIjOnKhvsFEAIQGQ"); break;
                    case 124: UnlockAchievement("CgkIjOnKhvsFEAIQGg"); break;
                    case 125: UnlockAchievement("CgkIjOnKhvsFEAIQGw"); break;
                    case 126: UnlockAchievement("CgkIjOnKhvsFEAIQHA"); break;
                    case 127: UnlockAchievement("CgkIjOnKhvsFEAIQHQ"); break;
                    case 128: UnlockAchievement("CgkIjOnKhvsFEAIQHg"); break;
                    case 129: UnlockAchievement("CgkIjOnKhvsFEAIQHw"); break;
                    case 130: UnlockAchievement("CgkIjOnKhvsFEAIQIA"); break;
                    case 131: UnlockAchievement("CgkIjOnKhvsFEAIQIQ"); break;
                    case 132: UnlockAchievement("CgkIjOnKhvsFEAIQIg"); break;
                    case 133: UnlockAchievement("CgkIjOnKhvsFEAIQIw"); break;
                    case 134: UnlockAchievement("CgkIjOnKhvsFEAIQJA"); break;
                    case 135: UnlockAchievement("CgkIjOnKhvsFEAIQJQ"); break;
                    case 136: UnlockAchievement("CgkIjOnKhvsFEAIQJg"); break;
                    case 137: UnlockAchievement("CgkIjOnKhvsFEAIQJw"); break;
                    case 138: UnlockAchievement("CgkIjOnKhvsFEAIQKA"); break;
                    case 139: UnlockAchievement("CgkIjOnKhvsFEAIQKQ"); break;
                    case 140: UnlockAchievement("CgkIjOnKhvsFEAIQKg"); break;
                    case 141: UnlockAchievement("CgkIjOnKhvsFEAIQKw"); break;
                    case 142: UnlockAchievement("CgkIjOnKhvsFEAIQLA"); break;
                    case 143: UnlockAchievement("CgkIjOnKhvsFEAIQLQ"); break;
                    case 144: UnlockAchievement("CgkIjOnKhvsFEAIQLg"); break;
                    case 145: UnlockAchievement("CgkIjOnKhvsFEAIQLw"); break;
                    case 146: UnlockAchievement("CgkIjOnKhvsFEAIQMA"); break;
                    case 147: UnlockAchievement("CgkIjOnKhvsFEAIQMQ"); break;
                    case 148: UnlockAchievement("CgkIjOnKhvsFEAIQMg"); break;
                    case 149: UnlockAchievement("CgkIjOnKhvsFEAIQMw"); break;
                    case 150: UnlockAchievement("CgkIjOnKhvsFEAIQNA"); break;
                    case 151: UnlockAchievement("CgkIjOnKhvsFEAIQNQ"); break;
                    case 152: UnlockAchievement("CgkIjOnKhvsFEAIQNg"); break;
                    case 153: UnlockAchievement("CgkIjOnKhvsFEAIQNw"); break;
                    case 154: UnlockAchievement("CgkIjOnKhvsFEAIQOA"); break;
                    case 155: UnlockAchievement("CgkIjOnKhvsFEAIQOQ"); break;
                    case 156: UnlockAchievement("CgkIjOnKhvsFEAIQOg"); break;
                    case 157: UnlockAchievement("CgkIjOnKhvsFEAIQOw"); break;
                    case 158: UnlockAchievement("CgkIjOnKhvsFEAIQPA"); break;
                    case 159: UnlockAchievement("CgkIjOnKhvsFEAIQPQ"); break;
                    case 160: UnlockAchievement("CgkIjOnKhvsFEAIQPg"); break;
                    case 161: UnlockAchievement("CgkIjOnKhvsFEAIQPw"); break;
                    case 162: UnlockAchievement("CgkIjOnKhvsFEAIQQA"); break;
                    case 163: UnlockAchievement("CgkIjOnKhvsFEAIQQQ"); break;
                    case 164: UnlockAchievement("CgkIjOnKhvsFEAIQQg"); break;
                    case 165: UnlockAchievement("CgkIjOnKhvsFEAIQQw"); break;
                    case 166: UnlockAchievement("CgkIjOnKhvsFEAIQRA"); break;
                    case 167: UnlockAchievement("CgkIjOnKhvsFEAIQRQ"); break;
                    case 168: UnlockAchievement("CgkIjOnKhvsFEAIQRg"); break;
                    case 169: UnlockAchievement("CgkIjOnKhvsFEAIQRw"); break;
                    case 170: UnlockAchievement("CgkIjOnKhvsFEAIQSA"); break;
                    case 171: UnlockAchievement("CgkIjOnKhvsFEAIQSQ"); break;
                    case 172: UnlockAchievement("CgkIjOnKhvsFEAIQSg"); break;

                    // A completed achievement whose ID falls outside 100 to 172 only logs an error
                    // and is never reported.
                    default: Debug.LogError("default switch"); break;
                }
            }
        }
    }

    public void AddScoreToLeaderboard(string leaderboardId, long score)
    {
        // Score is a long; the success result is ignored.
        Social.ReportScore(score, leaderboardId, (bool success) => {
            // handle success or failure
        });
    }

    public void ShowLeaderboardsUI()
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI("CgkIjOnKhvsFEAIQAw");
    }
}
