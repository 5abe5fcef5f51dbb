/*
 * Holds one player's saved state as plain public fields with no methods. These cover progress,
 * items and currencies, power-ups, sound and vibration settings, tutorial and popup flags,
 * achievements, quests and timestamps. The class is marked serializable so the whole object can be
 * written and read as one unit.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable ()] 
public class PersistentData {

	public int GameVersion;

	public int player_WorldsUnlocked;
	public int player_LevelsUnlocked;
	public List<ItemWithAmount> player_ItemsAmount;
	public int player_Mustache;
	public int player_Stars;
	public int player_PowUp1_Own;
	public int player_PowUp2_Own;
	public int player_PowUp1_Ready;
	public int player_PowUp2_Ready;
	public bool player_Sound_ON;
	public bool player_Music_ON;

	/// <summary>
	/// Level data is kept as one array per world, with five separate fields rather than a single
	/// jagged array.
	/// </summary>
	public LevelData_Class[] player_World1_LevelsDataArr;
	public LevelData_Class[] player_World2_LevelsDataArr;
	public LevelData_Class[] player_World3_LevelsDataArr;
	public LevelData_Class[] player_World4_LevelsDataArr;
	public LevelData_Class[] player_World5_LevelsDataArr;

	public int [] worldsGoldStarsArr;

	//set tutorial :
	public bool  TutSeen_BatteryCharge;
	public bool  TutSeen_ItemProgress;
	public bool  TutSeen_ItemRepeatItem;
	public bool  TutSeen_BatterySlot;
	public bool  TutSeen_EndlessUnlock;

	public bool  TutSeen_2ndCostume_Fat;
	public bool  TutSeen_2ndCostume_Thin;
	public bool  TutSeen_2ndCostume_Muscle;
	public bool  TutSeen_2ndCostume_Giant;

	public bool Event_NewYear_SawPopup;
	public bool Event_NewYear_Registered;

	public bool Show_NewLevel_Allow;
	public bool Show_NewWorld_Allow;
	public bool Show_NewWorld_Remain;
	public bool isVibratingPhone;

	/// <summary>
	/// Charge start times are stored as strings, so code reading them must parse them back into a
	/// time.
	/// </summary>
	public string PowUp1_StartCharge_Time;
	public string PowUp2_StartCharge_Time;

	//loyalty system and missions : 

	public Achievement[] Achivements;

	public Achievement[] AchivementsArr;

	public Quest[] Quests;

	/// <summary>
	/// Quests in progress and quests waiting to be handed out are held in two separate arrays.
	/// </summary>
	public Quest[] ActiveQuests;
	public Quest[] QueueQuests;
	public DateTime LastQuestGivenDate;

	//bool extra place holders for future updates : // do not delete. "new value upon versioning compatibility is defaulted to zero / null / false"

	public bool[] boolFutureArr1;
	public bool[] boolFutureArr2;
	public int[] intFutureArr1;
	public int[] intFutureArr2;

	//multiplayer system :
	public int player_XP_Curr;
	public int player_Score_Record;
	public int player_EndlessLevel;

	public bool player_Google_PreviouslySignedIn;

	/// <summary>
	/// An unset DateTime field holds DateTime.MinValue, the struct default.
	/// </summary>
	public DateTime player_dateVidGiftLast;
}
