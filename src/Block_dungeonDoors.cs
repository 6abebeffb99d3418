/*
 * Exposes inspector references to a door sprite animator and a blink sprite, plus open and close
 * entry points.
 */
using UnityEngine;

public class Block_dungeonDoors : MonoBehaviour
{
    [SerializeField]
    private tk2dSpriteAnimator sprite_animation;
    [SerializeField]
    private tk2dSprite sprite_blink;

     void OnEnable()
    {

    }

    void OnDisable()
    {
      
    }
	public void CloseDoors() {
		
	}

	public void OpenDoors() {
		
	}
}
