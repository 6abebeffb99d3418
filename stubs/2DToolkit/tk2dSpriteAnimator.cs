// Stand-in for 2D Toolkit (tk2d): tk2dSpriteAnimator and tk2dSpriteAnimationClip; Play records the clip, which ends on the next frame and fires the completion callbacks.
using System;
using UnityEngine;

public class tk2dSpriteAnimationClip
{
	public string name;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	Action<tk2dSpriteAnimator> completeEvent;
	[SerializeField] tk2dSpriteAnimationClip defaultClip = new tk2dSpriteAnimationClip();
	tk2dSpriteAnimationClip currentClip;
	bool playing;

	public tk2dBaseSprite Sprite { get { return GetComponent<tk2dBaseSprite>(); } }

	public void Play() { Play(currentClip ?? defaultClip); }
	public void Play(string name) { Play(new tk2dSpriteAnimationClip { name = name }); }
	public void Play(tk2dSpriteAnimationClip clip)
	{
		currentClip = clip;
		playing = true;
	}

	public void SetCompleteEvent(Action<tk2dSpriteAnimator> onComplete) { completeEvent = onComplete; }

	public void SetSprite(tk2dSpriteCollectionData collection, int spriteId) { Sprite.SetSprite(collection, spriteId); }

	void Update()
	{
		// Here a clip ends on the next Update whatever its length or wrap mode; tk2d plays its
		// frames first.
		if (!playing) return;
		playing = false;
		if (AnimationCompleted != null) AnimationCompleted(this, currentClip);
		if (completeEvent != null) completeEvent(this);
	}
}
