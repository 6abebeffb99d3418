/// <summary>
/// A monster's layer behaviour; Block sets its base layer and order when it spawns the monster.
/// </summary>
public class LayerBehaviourMonster : LayerBehaviour
{

}
