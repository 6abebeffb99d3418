/*
 * Pops an object in from zero scale and then bobs it up and down forever, optionally pulsing a
 * sprite's colour toward a glow colour at the same time. OnEnable starts the tweens and records
 * the resting position, StopAnims kills them in place, and OnDisable kills them and puts the
 * object back at that recorded position. ChangeLayerID moves a separate set of sprites to another
 * sorting layer and order.
 */
using UnityEngine;

public class ObjectAnimator : MonoBehaviour {

	[SerializeField]
	tk2dBaseSprite[] baseSprites;
	[SerializeField]
	Color glowColor;
	[SerializeField]
	bool isGlowing;

	[SerializeField]
	tk2dBaseSprite spr;

	[SerializeField]
	ANIMATIONTYPE animationType;
	enum ANIMATIONTYPE {unrealShaking, slowShaking}

	[SerializeField]
	Transform _transform;

	/// <summary>
	/// Local position captured on enable, so OnDisable can undo the bobbing offset.
	/// </summary>
	Vector3 _basePosition;

	public void OnEnable(){
		_transform.localScale = Vector3.zero;
		_basePosition = _transform.localPosition;
		Go.to( _transform, 0.4f, new GoTweenConfig().vector3Prop( "localScale", Vector3.one, false ).setEaseType(GoEaseType.BackOut));
		switch (animationType) {
		case ANIMATIONTYPE.unrealShaking:
			// Relative move of 20 units up, ping-ponging endlessly; the 0.4s delay waits for the
			// scale-in to finish before bobbing starts.
			Go.to( _transform, 1f, new GoTweenConfig().vector3Prop( "localPosition", new Vector3( 0, 20f, 0), true ).setEaseType(GoEaseType.SineInOut).setIterations(-1, GoLoopType.PingPong).setDelay(0.4f));
			break;
		case ANIMATIONTYPE.slowShaking:
			// Same bob as above but three times slower per swing.
			Go.to( _transform, 3f, new GoTweenConfig().vector3Prop( "localPosition", new Vector3( 0, 20f, 0), true ).setEaseType(GoEaseType.SineInOut).setIterations(-1, GoLoopType.PingPong).setDelay(0.4f));
			break;
		}
		if (isGlowing) {
			Go.to (spr, 0.5f, new GoTweenConfig ().colorProp ("color", glowColor, false).setEaseType (GoEaseType.SineInOut).setIterations (-1, GoLoopType.PingPong));
		}
	}

	public void StopAnims(){
		// Unlike OnDisable, leaves the object wherever the bob had reached.
		Go.killAllTweensWithTarget (_transform);
		if (spr != null){
			Go.killAllTweensWithTarget (spr);
		}
	}

	void OnDisable(){
		Go.killAllTweensWithTarget (_transform);
		_transform.localPosition = _basePosition;
		if (spr != null){
			Go.killAllTweensWithTarget (spr);
		}
	}

	public void ChangeLayerID(string layerID, int pos){

		for (int i = 0; i < baseSprites.Length; i++) {

			baseSprites[i].renderer.sortingLayerName = layerID;
			baseSprites[i].SortingOrder = pos;
			
		}
	}
}
