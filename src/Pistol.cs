/// <summary>
/// A one-shot pistol fired at a chosen monster for heavy physical damage; the shot spends its ammo
/// and the pistol is gone.
/// </summary>
public class Pistol : ThrownWeapon
{
	public Pistol() : base("Pistol", 4f, 1)
	{
		// The shot sounds and flies after this delay (ControllerItemsMenu.UseEffectThrow).
		shootDelayTime = 0.2f;
	}
}
