/// <summary>
/// Mergeable objects: an ID, a check against an id, and a generic manual merge.
/// </summary>
public interface Imergebale
{
	string ImergableID { get; }
	bool CheckID(string id);
	void MergeManual<T>(T _a);
}
