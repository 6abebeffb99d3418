/// <summary>
/// Pool names for GlobalController.SpawnEffect.
/// </summary>
public static class GlobalPoolType
{
	public const string pool_fx = "pool_fx";
}
