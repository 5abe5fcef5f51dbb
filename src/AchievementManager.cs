using UnityEngine;

/// <summary>
/// Holds the player's achievements: the saved array itself, so changes to it go back into the save.
/// </summary>
public class AchievementManager : MonoBehaviour {

	public static AchievementManager Instance;

	public Achievement[] AchievementsArr;

	void Awake () {
		Instance = this;
		AchievementsArr = PlayerData_Main.Instance.persistentData.AchivementsArr;
	}
}
