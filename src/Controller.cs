/*
 * Routes view events from a shared callback to prefab spawning and a queue of floating text
 * notifications, then drains that queue in a coroutine. SpawnObject and SpawnText are attached to
 * ViewEvent on enable, and each ignores every state but its own, so one invoke of ViewEvent can
 * reach both. SpawnText only appends to TextNotifyList. NotifiTextsUpdate, started in Start, takes
 * the head entry, spawns and styles a text mesh, starts its tweens, removes the entry and waits
 * that entry's delay before the next.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using PathologicalGames;




	public class Controller : MonoBehaviour{
		
		//------------------------------------ <INITS> ------------------------------------//
		

		
		public static Controller Instance {
			// When no instance is set, reading this creates a GameObject named Controller carrying
			// this component, so a read returns a controller rather than null; the setter replaces
			// the reference directly.
			get {
				if (_instance == null) {
					_instance = new GameObject( "Controller" ).AddComponent<Controller>();
				}
				return _instance;
			}
			set {
				_instance = value;
			}
		}
		
		static Controller _instance;

		void OnDestroy(){
			// Clearing the static reference makes the next read of Instance build a fresh
			// controller instead of returning a destroyed one.
			_instance = null;
		}

		void OnApplicationQuit(){
		}
		
		//------------------------------------ <INITS> ------------------------------------//
		

		public ControllerCallback<CONTROLLERSTATE, EventArguments> 				ViewEvent 	= new ControllerCallback<CONTROLLERSTATE, EventArguments>( (a,b) => {} );
		
		static ControllerCallback<CONTROLLERSTATE, EventArguments> clm = null;
		static ControllerCallback<CONTROLLERSTATE, EventArguments> cln = null;
		
        List<TextNotificationRes>   TextNotifyList = new List<TextNotificationRes>();
        
        void OnEnable(){
			// global listeners
			ViewEvent += SpawnObject;
			ViewEvent += SpawnText;
		}
		
		void OnDisable(){
            // Assigning an empty lambda drops every listener, including any added from elsewhere;
            // OnEnable adds the two global listeners back.
            ViewEvent = ( a,b ) => {};
		}
		
		

		// all role should have listeners
		void SpawnObject( CONTROLLERSTATE state, EventArguments _args ){
			// Every listener receives every state, so each one returns on other states before
			// casting, because a cast to the wrong argument type would throw.
			if( state != CONTROLLERSTATE.SpawnViewObj ) return;
			var args = (GenericSpawnArgs)_args;

			// instantiate to replace tutorial pool
			if(args.poolID == null || !PoolManager.Pools.ContainsKey(args.poolID) || args.poolID == string.Empty){

				var resObj = Resources.Load(args.objectID);
				Instantiate( resObj, args.pos, args.quaternion );
			}else{
				PoolManager.Pools[ args.poolID].Spawn( args.objectID, args.pos, args.quaternion );
			}

		}
		
		void SpawnText( CONTROLLERSTATE state, EventArguments _args ){
			if( state != CONTROLLERSTATE.ShowText ) return;
			var args = (ShowTextArgs)_args;

            // Index 0 becomes the mesh's color and index 1 its color2; a color type with no case
            // here leaves both at default Color, with all components zero.
            Color[] stackCols = new Color[2];

            switch (args.colorType)
            {
                case TEXTCOLORTYPE.golden:
                    stackCols[0] = GlobalController.ColorYellowRGB; 
                    stackCols[1] = GlobalController.ColorGoldenRGB; 
                    break;
                case TEXTCOLORTYPE.orange:
                    stackCols[0] = new Color(1f, 0.8235294f, 0.5803922f, 1f);
                    stackCols[1] = new Color(1f,  0.19607843f, 0, 1f);
                    break;
                case TEXTCOLORTYPE.silverBlue:
                    stackCols[0] = GlobalController.ColorSilverRGB; 
                    stackCols[1] = GlobalController.ColorAquaRGB; 
                    break;
                case TEXTCOLORTYPE.silver:
                    stackCols[0] = GlobalController.ColorWhiteRGB;
                    stackCols[1] = GlobalController.ColorSilverRGB; 
                    break;
                case TEXTCOLORTYPE.green:
                    stackCols[0] = GlobalController.ColorGreenRGB;
                    stackCols[1] = GlobalController.ColorGreenRGB; 
                    break;
                case TEXTCOLORTYPE.purple:
                    stackCols[0] = GlobalController.ColorPurpleRGB;
                    stackCols[1] = GlobalController.ColorPurpleRGB; 
                    break;
            }
            	

            var nowTNR = new TextNotificationRes( args.val, args.pos, stackCols, args.objectID, args.scale ).AddDelay( args.delay ).AddOrder( args.orderID, args.orderNum );
            

            TextNotifyList.Add ( nowTNR );
		}
        void Start()
        {
            StartCoroutine( NotifiTextsUpdate() );
        }
        IEnumerator NotifiTextsUpdate()
        {
            tk2dTextMesh    tmesh;

            while (true)
            {
                if ( TextNotifyList.Count > 0)
                {
                    
                    var tnr = TextNotifyList[0];
                    Transform obj = null;

                    // The text is spawned at the origin and moved to tnr.pos below; if the misc
                    // pool is not registered, the prefab is loaded from Resources and instantiated
                    // instead.
                    if (PoolManager.Pools.ContainsKey(  "DungeonMisc_pool" ))
                         obj = PoolManager.Pools["DungeonMisc_pool"].Spawn(tnr.prefabID, new Vector3(0, 0, 0), Quaternion.identity);
                    else{
                    
                        var resObj = Resources.Load(tnr.prefabID);
                        var copy = Instantiate(resObj, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                        obj = copy.transform; 
                    }
                    
                    
                    tmesh = obj.GetComponent<tk2dTextMesh>();
                    obj.GetComponent<ObjectPoolHandler>().INI(1f, "DungeonMisc_pool");
                    
                    obj.transform.position = tnr.pos;
                    tmesh.SortingOrder = tnr.layerOrder;
                    tmesh.renderer.sortingLayerName = tnr.layerID;
                    tmesh.text = tnr.val;
                    tmesh.color = tnr.cols[0];
                    tmesh.color2 = tnr.cols[1];
                    	
                    
                    // A pooled object can come back while older tweens still run on it, so those
                    // tweens are killed before new ones start.
                    Go.killAllTweensWithTarget( obj );
                    Go.killAllTweensWithTarget( tmesh );
                    
                    tmesh.scale = new Vector3(0, 0, 0);

                    // Pop animation: the mesh scale grows from 0 to a random uniform size in [1,
                    // 1.3] over 0.2 s, then the completion callback settles it to 1 over 0.1 s;
                    // with size 1.2, it peaks at 1.2 near 0.2 s and reaches 1 at 0.3 s.
                    float size = UnityEngine.Random.Range(1f, 1.3f);

                    tmesh.transform.localScale = new Vector3(tnr.scale, tnr.scale, tnr.scale);

                    Go.to( tmesh, 0.2f,  new GoTweenConfig().vector3Prop( "scale", new Vector3( size, size, size), false).setEaseType( GoEaseType.SineOut ).onComplete( ( tmeshObj ) => {
                        Go.to( tmesh, 0.1f,  new GoTweenConfig().vector3Prop( "scale", new Vector3(1, 1, 1 ), false).setEaseType( GoEaseType.SineOut ));
                    } ));
                    
                    // These tweens are relative: the text rises 40 units from 0.1 s to 0.9 s, and
                    // both colors lose 1 alpha from 0.6 s to 0.72 s, so it fades out while still
                    // rising.
                    Go.to( obj,  0.8f,      new GoTweenConfig().vector3Prop( "localPosition", new Vector3(0, 40, 0), true).setEaseType( GoEaseType.Linear).setDelay(0.1f) );
                    Go.to( tmesh,  0.12f,    new GoTweenConfig().colorProp( "color", new Color(0, 0, 0, -1), true).setEaseType( GoEaseType.Linear ).setDelay(0.6f));
                    Go.to( tmesh,  0.12f,    new GoTweenConfig().colorProp( "color2", new Color(0, 0, 0, -1), true).setEaseType( GoEaseType.Linear ).setDelay(0.6f));
                    
                    TextNotifyList.Remove(tnr);
                    yield return new WaitForSeconds( tnr.delay );
                }
                // Yielding 0 waits one frame, so an empty queue is polled once per frame and at
                // most one text starts per pass.
                yield return 0;
            }
        }

        // Update is called once per frame
        void Update () 
        {
		
		}
    }
