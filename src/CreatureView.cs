/*
 * Keeps a per-creature queue of floating text notifications and drains it with its own coroutine,
 * started when the component is enabled. Two handlers with the callback signature build entries
 * from ShowText arguments. ShowDamageText accepts only arguments whose c has the same hash code as
 * this GameObject, and ShowText accepts any and also copies delay and ordering. The coroutine
 * spawns each text from DungeonMisc_pool at the entry's position, pops it in, floats it up and
 * fades it out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using PathologicalGames;

    public class CreatureView : MonoBehaviour {

        [SerializeField]
        private object _object;

        [SerializeField]
        private List<TextNotificationRes> TextNotifyList = new List<TextNotificationRes>();


        void OnEnable(){

            // Reading Controller.Instance here creates a Controller if none exists yet.
            if( Controller.Instance == null ) return;

            // The GameObject is stored as the identity whose hash code ShowDamageText compares
            // against.
            _object = gameObject;
            StartCoroutine( NotifiTextsUpdate() );
        }

        void OnDisable(){}

        // Use this for initialization
        void Start () {
        
        }

        void ShowDamageText( CONTROLLERSTATE state, EventArguments _args ){
        
            if( state != CONTROLLERSTATE.ShowText ) return;
            var args = (ShowTextArgs)_args;

            Debug.Log( args.c.GetHashCode() + "__" + _object.GetHashCode() );

            // Arguments aimed at a different creature are dropped, so only this creature's queue
            // grows.
            if( args.c.GetHashCode() != _object.GetHashCode() ) return;

            Color[] stackCols = new Color[2];
            
            // Only four color types are mapped here; any other type, including orange and
            // silverBlue, leaves both colors at the all-zero default.
            switch( args.colorType ){
                case TEXTCOLORTYPE.golden:      stackCols[0] = GlobalController.ColorYellowRGB;     stackCols[1] = GlobalController.ColorGoldenRGB;    break;
                case TEXTCOLORTYPE.silver:      stackCols[0] = GlobalController.ColorWhiteRGB;      stackCols[1] = GlobalController.ColorSilverRGB;    break;
                case TEXTCOLORTYPE.green:       stackCols[0] = GlobalController.ColorGreenRGB;      stackCols[1] = GlobalController.ColorGreenRGB;    break;
                case TEXTCOLORTYPE.purple:      stackCols[0] = GlobalController.ColorPurpleRGB;     stackCols[1] = GlobalController.ColorPurpleRGB;    break;
            }


            
            
            var nowTNR = new TextNotificationRes( args.val, args.pos, stackCols, args.objectID, args.scale );
            
            TextNotifyList.Add ( nowTNR );
        }

        void ShowText( CONTROLLERSTATE state, EventArguments _args ){
            if( state != CONTROLLERSTATE.ShowText ) return;
            var args = (ShowTextArgs)_args;

            Color[] stackCols = new Color[2];
            
            switch( args.colorType ){
                case TEXTCOLORTYPE.golden:      stackCols[0] = GlobalController.ColorYellowRGB;     stackCols[1] = GlobalController.ColorGoldenRGB;    break;
                case TEXTCOLORTYPE.silver:      stackCols[0] = GlobalController.ColorWhiteRGB;      stackCols[1] = GlobalController.ColorSilverRGB;    break;
                case TEXTCOLORTYPE.green:       stackCols[0] = GlobalController.ColorGreenRGB;      stackCols[1] = GlobalController.ColorGreenRGB;    break;
                case TEXTCOLORTYPE.purple:      stackCols[0] = GlobalController.ColorPurpleRGB;     stackCols[1] = GlobalController.ColorPurpleRGB;    break;
            }
            
            
            var nowTNR = new TextNotificationRes( args.val, args.pos, stackCols, args.objectID, args.scale).AddDelay( args.delay ).AddOrder( args.orderID, args.orderNum );
            
            TextNotifyList.Add ( nowTNR );
        }
        
        IEnumerator NotifiTextsUpdate(){
            while( true ){
                if( TextNotifyList.Count > 0){ 
                    
                    var tnr = TextNotifyList[0];
                    // The pool is indexed directly, so DungeonMisc_pool must be registered with
                    // PoolManager; the text spawns at the entry's position rather than being moved
                    // there afterwards.
                    var obj = PoolManager.Pools[ "DungeonMisc_pool" ].Spawn( tnr.prefabID, tnr.pos, Quaternion.identity );

                    var tmesh = obj.GetComponent<tk2dTextMesh>();
                    obj.GetComponent<ObjectPoolHandler>().INI( 1 , "DungeonMisc_pool");

                    obj.transform.localScale = new Vector3( tnr.scale, tnr.scale, tnr.scale );

                    tmesh.text = tnr.val.ToString();
                    tmesh.color = tnr.cols[0];
                    tmesh.color2 = tnr.cols[1];


                    // Tweens left over from an earlier use of a pooled object are killed before
                    // the new ones start.
                    Go.killAllTweensWithTarget( obj );
                    Go.killAllTweensWithTarget( tmesh );

                    tmesh.scale = new Vector3(0, 0, 0);

                    // The mesh pops from scale 0 to 1 in 0.3 s with BackOut easing, briefly
                    // overshooting 1.
                    Go.to( tmesh, 0.3f,  new GoTweenConfig().vector3Prop( "scale", new Vector3(1, 1, 1 ) ).setEaseType( GoEaseType.BackOut ) );
                    
                    // These tweens are relative: the text rises 40 units between 0.1 s and 0.9 s,
                    // and both colors lose 1 alpha between 0.6 s and 0.72 s.
                    Go.to( obj,  0.8f,      new GoTweenConfig().vector3Prop( "localPosition", new Vector3(0, 40, 0), true).setEaseType( GoEaseType.Linear).setDelay(0.1f) );
                    Go.to( tmesh,  0.12f,    new GoTweenConfig().colorProp( "color", new Color(0, 0, 0, -1), true).setEaseType( GoEaseType.Linear ).setDelay(0.6f));
                    Go.to( tmesh,  0.12f,    new GoTweenConfig().colorProp( "color2", new Color(0, 0, 0, -1), true).setEaseType( GoEaseType.Linear ).setDelay(0.6f));

                    TextNotifyList.Remove(tnr);
                    // Here the gap between texts is a fixed 0.2 s rather than the entry's delay;
                    // yielding 0 afterwards waits one frame.
                    yield return new WaitForSeconds( 0.2f );
                }
                yield return 0;
            }
        }
    }
