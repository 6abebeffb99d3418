/*
 * Turns a boss-fight button into a tap target that resolves whatever boss element is inside its
 * trigger. A key press, a mouse ray hitting this object, or a touch event reported for this object
 * all lead to PerformTap. PerformTap sends the captured element to a SceneManagerBoss event chosen
 * by its type, or makes the boss attack if nothing is inside. An element that leaves the trigger
 * without being tapped is despawned, and unless it is a skull the boss attacks.
 */
using UnityEngine;
using PathologicalGames;

public class BossHitButton : MonoBehaviour {

	[SerializeField]private BoxCollider box;
	[SerializeField]private KeyCode _keyCode;

	[SerializeField] private LayerMask layer;

    bool _CheckItemInside;

    public bool CheckItemInside
    {
        set
        {
            _CheckItemInside = value;
        }

        get
        {
            return _CheckItemInside;
        }
    }

    [SerializeField]private BossElement capturedElement;
		
	void Update () 
	{
		if(Input.GetKeyDown(_keyCode))
			PerformTap();
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			// The mask limits what the ray can hit, and only a hit on this object counts, so other
			// buttons in the same layer don't fire this one.
			if (Physics.Raycast(ray, out hit,  Mathf.Infinity, (int)layer))
			{
				if(hit.collider.gameObject==this.gameObject)	PerformTap();
			}
		}
	}
		
	void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable means a disabled button ignores touches.
		MyTouchListener.TouchCallBackOnTouchDownEvent+= OnTouchDown;

	}

	void OnDisable()
	{
		MyTouchListener.TouchCallBackOnTouchDownEvent-=OnTouchDown;

	}

	void OnTouchDown(Touch touch, GameObject obj)
	{
		if(this.gameObject != obj)	return;
		PerformTap();
	}

    void PerformTap()
    {
        // Once SpawnElements is false, for example after WinBossHandler, taps do nothing.
        if (!SceneManagerBoss.Instance.SpawnElements)   return;

        // A tap on an empty button is a miss, so the boss attacks.
        if (capturedElement == null)
        {
            SceneManagerBoss.Instance.BossAttackEvent();
            return;
        }

        if (capturedElement.element == TYPEBOSSELEMENT.skull)
        {
            SceneManagerBoss.Instance.BossAttackEvent();            
        } else if (capturedElement.element == TYPEBOSSELEMENT.fist)
        {
            SceneManagerBoss.Instance.HeroAttackEvent();
        } else if (capturedElement.element == TYPEBOSSELEMENT.heart)
        {
            SceneManagerBoss.Instance.HealHeroEvent();
        }

        // Stop the tween started in OnTriggerEnter before the object goes back to the pool.
        Go.killAllTweensWithTarget(capturedElement.transform);
        PoolManager.Pools["Objects"].Despawn(capturedElement.transform);

        CheckItemInside = false;
        capturedElement = null;
    }

    void OnTriggerEnter(Collider other)
	{
        if(other.CompareTag("BossElement"))
        {
            CheckItemInside = true;
            capturedElement = other.gameObject.GetComponent<BossElement>();
            Go.to(capturedElement.transform,0.1f, new GoTweenConfig().scale(0.5f, true).setEaseType(GoEaseType.SineOut));
        }
	}

	void OnTriggerExit(Collider other)
	{
        if(other.CompareTag("BossElement"))
        {
            // A null capturedElement means a tap has already resolved the element. Letting a
            // non-skull element pass is a miss, while a skull that escapes costs nothing.
            if (capturedElement != null && SceneManagerBoss.Instance.SpawnElements && capturedElement.element != TYPEBOSSELEMENT.skull)
            {
                SceneManagerBoss.Instance.BossAttackEvent();
            }
            
            Go.killAllTweensWithTarget(other.transform);
            PoolManager.Pools["Objects"].Despawn(other.transform);
            CheckItemInside = false;
            capturedElement = null;
        }
	}
}
