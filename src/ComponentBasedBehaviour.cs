/*
 * Base behaviour giving subclasses lazy, cached access to the ComponentHandler on the same
 * GameObject.
 */
using UnityEngine;

public class ComponentBasedBehaviour : MonoBehaviour
{
    protected ComponentHandler _handler;

    protected ComponentHandler Handler
    {
        get
        {
            if (_handler == null)
            {
                _handler = GetComponent<ComponentHandler>();
            }
            return _handler;
        }
    }
}
