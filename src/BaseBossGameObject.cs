/*
 * Shared base MonoBehaviour for boss objects: subclasses override the empty virtual hooks for
 * damage, attack, placement, appearance, health bar and kill checks. Awake caches the parent and
 * own transforms so that overrides can move the whole rig or scale only the boss. The shadow
 * methods tween a circle fade in or out, and the animation-event helpers fire the hurt trigger and
 * reset the tint of the pieces.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseBossGameObject : MonoBehaviour
{
    [SerializeField]
    protected BossData bossData;

    [SerializeField]
    protected List<SpriteRenderer> boss_pieces = new List<SpriteRenderer>();

    [SerializeField]
    public BossBarHandler BossHpBarHandler;

	[SerializeField]
	private EasySprite_Circle_Fade shadow;

	public Animator bossAnimator;
	
	protected Transform GlobalTransform;
	protected Transform SelfTransform;

	#region Unity
	protected virtual void OnEnable()
	{
	}

	protected virtual void OnDisable()
	{
	}

	void Awake()
	{
		// This is null when the boss sits at the scene root, so any override that moves
		// GlobalTransform needs the boss to have a parent.
		GlobalTransform = transform.parent;
		SelfTransform = transform;
	}
	#endregion

	#region Common methods
	public virtual void GetDamage(float val, bool isCritical)
	{
	}

	public virtual void Attack()
	{
	}

	protected class BossData
	{
		public BossData(float HP, float AttackValue)
		{
			_hp = HP;
			_attackValue = AttackValue;

			// BaseHP keeps the starting value while HP changes, so health ratios can be taken
			// against it.
			BaseHP = HP;
		}

        private float _hp;
        public float HP
        {
            get { return _hp; }
            set { _hp = value; }
        } 

        public float BaseHP;

        private float _attackValue;
        public float AttackValue
        {
            get { return _attackValue; }
            set { _attackValue = value; }
        }
    }

	public virtual void SetPlace()
	{
	}

	public virtual void Appear()
	{
	}

    public virtual void InitializeHealthBar()
    {
    }

    public virtual void CheckKill()
    {
    }
	#endregion

	#region After own hero methods


	public void SetShadow()
	{
		// Setting the start values directly makes each call begin from a hidden, wide shadow. The
		// tweens then bring alpha to 0.65 over 1.8 s and offset to 0.1 over 2.6 s.
		shadow.Offset = 2.0f;
		shadow.alpha  = 0;

		Go.to(shadow, 1.8f, new GoTweenConfig().floatProp("Alpha", 0.65f).setEaseType(GoEaseType.ExpoOut));
		Go.to(shadow, 2.6f, new GoTweenConfig().floatProp("Offset", 0.1f).setEaseType(GoEaseType.ExpoOut));
	}

	public void RemoveShadow()
	{
		Go.to(shadow, 1.8f, new GoTweenConfig().floatProp("Alpha", 0.0f).setEaseType(GoEaseType.ExpoOut));
		Go.to(shadow, 2.6f, new GoTweenConfig().floatProp("Offset", 0.0f).setEaseType(GoEaseType.ExpoOut));
	}
	#endregion

	#region Anim events
	protected virtual void Blink()
	{
		bossAnimator.SetTrigger("hurt");
	}

	protected void ResetColor()
	{
		for (int i = 0; i < boss_pieces.Count; i++) {
			// Every piece gets mid-grey at full alpha, whatever tint it had before.
			boss_pieces[i].color = new Color(0.5f,0.5f,0.5f,1);
		}
	}
	#endregion
}
