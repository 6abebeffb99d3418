/*
 * Pairs an achievement with a flag marking whether it is hidden.
 */
using UnityEngine;

public class AchievementRendererContainer {
	public Achievement a;
	public bool isHidden;

	public AchievementRendererContainer (Achievement a, bool isHidden){
		this.a = a;
		this.isHidden = isHidden;
	}
}
