/// <summary>
/// Exposes a read-only float chance for an item.
/// </summary>
public interface Icountable
{
	float item_chance { get; }
}
