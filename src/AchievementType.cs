/// <summary>
/// Holds a single case, hunger, which has the value 0.
/// </summary>
public enum AchievementType
{
	hunger
}
