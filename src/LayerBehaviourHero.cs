/// <summary>
/// The hero's layer behaviour.
/// </summary>
public class LayerBehaviourHero : LayerBehaviour
{

}
