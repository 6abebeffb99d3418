/*
 * Gives the renderer a hologram material and, each frame, also in edit mode, passes it the alpha,
 * distortion and an advancing time value.
 */
using UnityEngine;

// Add this script to a sprite to animate a hologram effect
[AddComponentMenu("Easy Sprites 2D/Hologram Additive")]
[ExecuteInEditMode]
public class EasySprite_Hologram : MonoBehaviour {
  [Range(0f, 1f)]
  public float _Alpha = 1f;
  [Range(0f, 4f)]
  public float Distortion = 1f;
  [Range(0f, 3f)]
  public float Speed = 1.0f;
  float _TimeX = 0.0f;
  private Material tempMaterial = null;


  void Start () {

		tempMaterial = new Material(Shader.Find("EasySprite2D/Hologram_EasyS2D"));
		renderer.sharedMaterial = tempMaterial;
		
		// The shader gets the inverse of the value set here, so _Alpha 1 sends 0.
		renderer.sharedMaterial.SetFloat("_Alpha", 1 - _Alpha);

		_TimeX += Time.deltaTime * Speed;
		// Time wraps to 0 once it passes 100, so the value sent to the shader stays small.
		if (_TimeX > 100f) {
		  _TimeX = 0f;
		}
		renderer.sharedMaterial.SetFloat("_Distortion", Distortion);
		renderer.sharedMaterial.SetFloat("_TimeX", _TimeX);
	}
	
	
	void Update () {
      renderer.sharedMaterial.SetFloat("_Alpha", 1 - _Alpha);

	  _TimeX += Time.deltaTime * Speed;
	  if (_TimeX > 100f) {
		  _TimeX = 0f;
	  }
      renderer.sharedMaterial.SetFloat("_Distortion", Distortion);
      renderer.sharedMaterial.SetFloat("_TimeX", _TimeX);
    }
	
 void OnDestroy() {

    // Only when the component is removed in the editor outside play mode and not during a level
    // load is the sprite's shader set back to the default.
    if (!Application.isPlaying && Application.isEditor && !Application.isLoadingLevel)
    {

      renderer.sharedMaterial.shader = Shader.Find("Sprites/Default");

    }

 }	
	
	
}
