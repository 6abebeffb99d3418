/// <summary>
/// Necromancer trait: once opened, the monster takes 1 AT from the soul of every other monster
/// that dies.
/// </summary>
public class Necromancer : MonsterDeathTrait
{
	protected override void Act()
	{
		ParentCreature.ATBuffHandler(1, "Necromancer", ObjectCore.BUFFHANDLER.add);
	}
}
