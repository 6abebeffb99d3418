/*
 * Keeps a static reference to whichever bar is currently enabled, and offers empty virtual charge
 * hooks for subclasses to fill in.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class HeroBar : MonoBehaviour
{
	public static HeroBar Instance;
	public Transform energyEmitterPosition;
	public int chargeAmount = 0;
	public float chargeValue = 0;

	/// <summary>
	/// Starts with an empty handler, so it can be invoked even when nobody has subscribed.
	/// </summary>
	public Action<int> OnChargeChangeEvent = (int a) => { };

	protected virtual void OnEnable()
	{
		Instance = this;
	}

	protected virtual void OnDisable()
	{
		Instance = null;
	}

	void Awake()
	{
	}

	public virtual void RenderBar(float arg0)
	{
	}

	public virtual void ChargeBar(float arg0)
	{
	}

	public virtual void AddCharge(float value)
	{
	}
}
