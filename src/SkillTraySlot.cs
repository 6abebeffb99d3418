/*
 * Skill-tray icon that finds its HeroSkillSlot by ID in the current hero's tray and shows either a
 * lock or the skill picture. INI must run before CheckOpened and OpenNewItem, because both read
 * skill. MoveOnStart and MoveOnPosition form a pair: the first snaps the slot small and low, and
 * the second tweens it back to pos at full scale.
 */
using UnityEngine;

public class SkillTraySlot : MonoBehaviour {
	[SerializeField]
	private Vector2 pos = new Vector2 (0, 0);
	[SerializeField]
	private int ID;
	[SerializeField]
	private Transform selfTransform;
	[SerializeField]
	private tk2dSprite spr_icon;
	[SerializeField]
	private tk2dSprite spr_back;
	[SerializeField]
	private tk2dSprite spr_lock;
	[SerializeField]
	private tk2dSpriteAnimator anim_blink;

    public HeroSkillSlot skill = null;
	
	public void blink()
	{
		anim_blink.gameObject.SetActive (true);
		anim_blink.Play ();
		// Assigning replaces any earlier completion handler, so repeated blinks do not pile up
		// handlers.
		anim_blink.AnimationCompleted = delegate (tk2dSpriteAnimator obj, tk2dSpriteAnimationClip ob) {
			anim_blink.gameObject.SetActive (false);
		};
	}
	
	public void OpenNewItem()
	{
		// Timeline: the lock tints white over 0.15s, fades out from 0.16s to 0.26s and is then
		// hidden, and at 0.27s the slot blinks.
		Go.to (spr_lock, 0.15f, new GoTweenConfig().tk2dColorProp (new Color (1, 1, 1, 1)).setEaseType (GoEaseType.Linear));
		Go.to (spr_lock, 0.1f,  new GoTweenConfig ().tk2dAlpha (spr_lock.color, 0)
                                                .setEaseType (GoEaseType.ExpoIn)
                                                .setDelay(0.16f)
                                                .onComplete(delegate (AbstractGoTween obj) {
			spr_lock.gameObject.SetActive(false);
		}));
		Go.Wait (this, 0.27f, delegate (AbstractGoTween obj) {
			blink();
		});
		spr_icon.SetSprite (skill.ReturnPicId ());
	}
	
	void Awake ()
	{
		if (selfTransform == null) {
			selfTransform = transform;
		}
		if (spr_icon == null) {
			spr_icon = transform.FindChild ("spr_icon").GetComponent<tk2dSprite> ();
		}
	}
	
	public void MoveOnPosition ()
	{
		Go.to (selfTransform, 0.3f, new GoTweenConfig ().localPosition (new Vector3 (pos.x, pos.y, -1)).setEaseType (GoEaseType.BackOut));
		Go.to (selfTransform, 0.3f, new GoTweenConfig ().scale (1f).setEaseType (GoEaseType.SineIn).setDelay(0.1f));
	}
	
	public void MoveOnStart ()
	{
		selfTransform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		selfTransform.localPosition = new Vector3 (0, -130, -1);
	}
	
	public bool CheckOpened ()
	{
		// Opened means the unlock level is at or below the hero level, for example unlock 5 with
		// hero 5 or higher.
		if (skill.ReturnUnlockLevel() > DataController.CurrentData.current_hero.HeroLevel) {
			return false;
		} else {
			return true;
		}
	}
	
	public bool ReadyForUpgrade ()
	{
		if (skill == null) {
			return false;
		}
		// True only at the exact level where the skill unlocks, for example unlock 5 and hero 5,
		// not hero 6.
		return skill.ReturnUnlockLevel () == DataController.CurrentData.current_hero.HeroLevel;
	}

	public void INI () {
		skill = DataController.CurrentData.current_hero.SkillTrayValues.Find (delegate (HeroSkillSlot item) {
			return item.numberID == ID;
		});
        // No tray entry with this ID leaves the slot locked and skill null.
        if (skill == null)
        {
            spr_lock.gameObject.SetActive(true);
            return;
        }
        if (skill.ReturnUnlockLevel() > DataController.CurrentData.current_hero.HeroLevel)
        {
            spr_lock.gameObject.SetActive(true);
        }
        else
        {
            spr_lock.gameObject.SetActive(false);
            spr_icon.SetSprite(skill.ReturnPicId());
        }
    }
}
