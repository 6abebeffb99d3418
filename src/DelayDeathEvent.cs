/// <summary>
/// Holds a float delay and a string id, both set by the constructor.
/// </summary>
public class DelayDeathEvent
{
	public float delayTime;
	public string id;

	public DelayDeathEvent(float delayTime, string id)
	{
		this.delayTime = delayTime;
		this.id = id;
	}
}
