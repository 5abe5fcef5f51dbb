using UnityEngine;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The player's kept data: loaded from the save file when it wakes (no file yet is a new player) and
/// written back when it is destroyed, that is when the game is left or its scene is unloaded.
/// </summary>
public class PlayerData_Main : MonoBehaviour {

	public static PlayerData_Main Instance;

	public int player_Mustache;
	public int player_Score_Record;
	public bool player_Google_PreviouslySignedIn;
	public PersistentData persistentData;

	XmlSerializer serializer = new XmlSerializer (typeof (PersistentData));
	string savePath;

	void Awake () {
		Instance = this;
		savePath = Path.Combine (Application.persistentDataPath, "PlayerData.xml");
		persistentData = new PersistentData ();
		if (File.Exists (savePath)) {
			using (var file = File.OpenRead (savePath)) persistentData = (PersistentData)serializer.Deserialize (file);
		}
		if (persistentData.AchivementsArr == null) persistentData.AchivementsArr = new Achievement[0];
		player_Mustache = persistentData.player_Mustache;
		player_Score_Record = persistentData.player_Score_Record;
		player_Google_PreviouslySignedIn = persistentData.player_Google_PreviouslySignedIn;
	}

	public void Player_Mustache_Add (int amount) {
		player_Mustache += amount;
	}

	void OnDestroy () {
		persistentData.player_Mustache = player_Mustache;
		persistentData.player_Score_Record = player_Score_Record;
		persistentData.player_Google_PreviouslySignedIn = player_Google_PreviouslySignedIn;
		using (var file = File.Create (savePath)) serializer.Serialize (file, persistentData);
	}
}
