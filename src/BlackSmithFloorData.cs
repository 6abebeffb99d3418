/// <summary>
/// Saved blacksmith stats. The constructor's parameter names match the fields, so the JSON the
/// floor saves is read back through it.
/// </summary>
public class BlackSmithFloorData
{
	public int maxGoldEarned;
	public int hitsMade;
	public int level;

	public BlackSmithFloorData (int maxGoldEarned, int hitsMade) {
		this.maxGoldEarned = maxGoldEarned;
		this.hitsMade = hitsMade;
	}
}
