/*
 * Stores a target and a method name. Execute sends that name with the sender only in play mode and
 * when a target is set.
 */
using UnityEngine;
using System;

namespace I2.Loc
{
    [Serializable]
    public class EventCallback
    {
        public MonoBehaviour Target;
        public string MethodName = string.Empty;

        public void Execute(UnityEngine.Object Sender = null)
        {
            if (Target && Application.isPlaying)
				Target.SendMessage (MethodName, Sender, SendMessageOptions.DontRequireReceiver);
        }
    }
}
