/// <summary>
/// Pool names; PoolManager.Pools is looked up by ToString.
/// </summary>
public enum POOLTYPES
{
	pool_fx
}
