// Stand-in for the Unity engine (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.SceneManagement): the UI types, event interfaces and scene calls src/ names.
namespace UnityEngine.UI
{
	public class InputField : MonoBehaviour
	{
		public string text { get; set; } = "";
	}
}

namespace UnityEngine.EventSystems
{
	public interface ISelectHandler { void OnSelect(BaseEventData eventData); }
	public class BaseEventData { }
}

namespace UnityEngine.SceneManagement
{
	// src/ only names the namespace; loading a scene is loading a level
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Application.LoadLevel(sceneName); }
	}
}
