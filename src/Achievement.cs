/// <summary>
/// Serializable save record of one achievement: its numeric ID and whether it is completed.
/// </summary>
[System.Serializable ()]
public class Achievement {

	public int AchievementID;
	public bool completed;
}
