/*
 * Event payloads for damage, and the link between an HP bar and its update handler.
 */
using System;

public class ReceivedDmgArgs : EventArgs
{
	public int currentHP;
	
	public ReceivedDmgArgs(int currentHP)
	{
		this.currentHP = currentHP;
	}
}

public class HpBarArgs : EventArgs
{
	public float dmgRaw;
	public ELEMENT elem;
	public RETURNDAMAGETYPE returnDamageType;
	
	/// <summary>
	/// Leaves elem and returnDamageType at their enum defaults.
	/// </summary>
	public HpBarArgs(float dmg)
	{
		this.dmgRaw = dmg;
	}

	public HpBarArgs(float dmg, ELEMENT elem, RETURNDAMAGETYPE returnDamageType)
	{
		this.dmgRaw = dmg;
		this.elem = elem;
		this.returnDamageType = returnDamageType;
	}	
}

/// <summary>
/// HpBarHandler registers one of these with HpBarManager and removes the same instance when it
/// despawns.
/// </summary>
public class HpBarEvent
{
	public HpBarBase baseBar;
	public Handler HandlerAction;

	public delegate void Handler(HpBarArgs e);

	public HpBarEvent(HpBarBase b, Handler HandlerAction)
	{
		this.baseBar = b;
		this.HandlerAction = HandlerAction;
	}
}
