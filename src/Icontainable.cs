/// <summary>
/// Something that takes an item, given by its string id.
/// </summary>
public interface Icontainable
{
	void GetItem(string itemID);
}
