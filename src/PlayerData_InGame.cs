using UnityEngine;

/// <summary>
/// The data of one game in play; rewards earned in it are counted here.
/// </summary>
public class PlayerData_InGame : MonoBehaviour {

	public static PlayerData_InGame Instance;

	public int playerMustache;

	void Awake () {
		Instance = this;
	}

	public void PlayerMustache_Gain (int amount) {
		playerMustache += amount;
	}
}
