/*
 * Runs in the editor as well as in play mode. Each frame it copies the public color and scale
 * fields onto a tk2d sprite and text mesh. It only rebuilds the sprite, or commits the text, when
 * a value differs from the one already applied, so unchanged frames skip the mesh rebuild.
 */
using UnityEngine;


    [ExecuteInEditMode]
    public class tk2dAnimationAdapter : MonoBehaviour
    {

        public tk2dBaseSprite sprite;
        [SerializeField]
        private tk2dTextMesh textMesh;

        public Color colorSprite = Color.white;
        public Vector3 scaleSprite = Vector3.one;
        public Color colorTxt1 = Color.white;
        public Color colorTxt2 = Color.white;
        public Vector3 scaleTxt = Vector3.one;
        // Use this for initialization
        void Start()
        {

        }
        void Update()
        {
            DoUpdate();
        }
        void DoUpdate()
        {
            if (sprite != null)
            {
                if (sprite.color != colorSprite || sprite.scale != scaleSprite)
                {
                    sprite.color = colorSprite;
                    sprite.scale = scaleSprite;
                    // Build is needed for the new color and scale to reach the sprite mesh.
                    sprite.Build();
                }
            }
            if (textMesh != null)
            {
                if (textMesh.color != colorTxt1 || textMesh.color2 != colorTxt2 || textMesh.scale != scaleTxt)
                {
                    // Only differing properties are assigned, then one Commit applies them all to
                    // the text mesh.
                    if (textMesh.color != colorTxt1)
                        textMesh.color = colorTxt1;
                    if (textMesh.color2 != colorTxt2)
                        textMesh.color2 = colorTxt2;
                    if (textMesh.scale != scaleTxt)
                        textMesh.scale = scaleTxt;
                    textMesh.Commit();
                }
            }
        }
    }
