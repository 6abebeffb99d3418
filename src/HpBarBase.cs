
/// <summary>
/// Base HP bar whose draw-layer and default hooks stay empty until a subclass overrides them.
/// </summary>
public class HpBarBase: MonsterUiBar
{
	public HpBarBase()
	{
	}

	public virtual void SetDrawLayer(int id)
	{

	}

	public virtual void SetDefault()
	{

	}

	public virtual void SetLayerAbove()
	{

	}

	public virtual void SetLayerBelow()
	{

	}
}
