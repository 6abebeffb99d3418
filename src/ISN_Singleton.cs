/*
 * Generic base for a MonoBehaviour reached through one static Instance. The getter reuses a cached
 * component, or finds one in the scene, or creates a new GameObject carrying one. Once that
 * component is destroyed or the application quits, a flag makes Instance return null from then on,
 * so shutdown code should check HasInstance first.
 */
using UnityEngine;

public abstract class ISN_Singleton<T> : MonoBehaviour where T : MonoBehaviour {

    static T _instance;

    protected ISN_Singleton() {
    }

    /// <summary>
    /// Static per closed type T, so each singleton type keeps its own flag; nothing here sets it
    /// back to false.
    /// </summary>
    static bool applicationIsQuitting = false;
        
    /// <summary>
    /// Made no senese
	/// Replaced with Instance
    /// </summary>
    [System.Obsolete("instance is deprecated, please use Instance instead.")]
    public static T instance
    {
        get {
            return Instance;
        }
    }

    public static T Instance{
        
        get{

            if (applicationIsQuitting){
                if(!IOSNativeSettings.Instance.DisablePluginLogs) {
                    Debug.Log(typeof(T) + " [Mog.Singleton] is already destroyed. Returning null. Please check HasInstance first before accessing instance in destructor.");
                }
                return null;
            }


            if(_instance == null) {
                // A component already in the scene is preferred; only if none exists is a new
                // GameObject made and named after the runtime type.
                _instance = FindObjectOfType(typeof(T)) as T;
                if (_instance == null) {
                    _instance = new GameObject().AddComponent<T>();
                    _instance.gameObject.name = _instance.GetType().Name;
                }                
            }


            return _instance;

        }
    }

    public static bool HasInstance{
        get {
            // Reads the cached field only, so unlike Instance it never finds or creates a
            // component.
            return !IsDestroyed; 
        }
    }

    public static bool IsDestroyed {		
		get {

			if(_instance == null) {
                return true;
			}

			return false;
		}		
	}

    /// <summary>
    /// Any destruction of the component, not only quitting, sets the flag, so later Instance calls
    /// return null rather than recreate it.
    /// </summary>
    protected void OnDestroy() {
        _instance = null;
        applicationIsQuitting = true;
    }

    protected virtual void OnApplicationQuit() {
        _instance = null;
        applicationIsQuitting = true;
    }
}
