/*
 * Keeps its object alive across scene loads and calls Messenger.Cleanup whenever the component is
 * disabled.
 */
using UnityEngine;

public sealed class MessengerHelper : MonoBehaviour {
    public MessengerHelper() { }

    private void Awake() {
        DontDestroyOnLoad(gameObject);
    }
    public void OnDisable() {
        Messenger.Cleanup();
    }
}
