using UnityEngine;

/// <summary>
/// Base of the behaviours that sit beside an ObjectCore. On Awake it finds the core, lists its own
/// type in the core's BehavioursTypeList and runs CustomAwake, where subclasses do their setup.
/// </summary>
public class CoreBehaviour : MonoBehaviour
{
    protected ObjectCore CoreParent;

    void Awake()
    {
        CoreParent = GetComponent<ObjectCore>();
        CoreParent.BehavioursTypeList.Add(GetType());
        CustomAwake();
    }

    protected virtual void CustomAwake()
    {

    }
}
