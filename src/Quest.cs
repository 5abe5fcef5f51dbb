/// <summary>
/// Serializable class with no fields, so a saved instance carries no data.
/// </summary>
[System.Serializable ()]
public class Quest {
}
