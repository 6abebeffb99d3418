/// <summary>
/// Base of the definitions kept in registry lists (MonsterSpec); ExtensionMethods.PushRandomFromList
/// draws only from lists of these.
/// </summary>
public class DungelotListFormat
{
}
