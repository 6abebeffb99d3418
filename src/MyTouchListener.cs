/*
 * Turns each frame's touches into SendMessage calls on the objects under the fingers. A touch that
 * begins on an object ties that object to the finger in trackedObjectList and raises
 * TouchCallBackOnTouchDownEvent. Later phases send drag, over, enter, exit and up messages.
 * trackedTouchList holds each finger's position from the previous frame, so a move can compare the
 * object under the old position with the one under the new position. Hits use either a 3D ray or a
 * 2D point test, as colliderMode selects.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyTouchListener : MonoBehaviour
{
    public enum ColliderMode
    {
        Collider,
        Collider2D
    }

    public ColliderMode colliderMode;

    Camera parentCamera;
    /// <summary>
    /// Ties the object grabbed at touch-down to the finger. Only touch.fingerId is read later.
    /// </summary>
    private class TrackedObject
    {
        public Touch touch;
        public GameObject gameObject;
        public TrackedObject(Touch touch, GameObject gameObject)
        {
            this.touch = touch;
            this.gameObject = gameObject;
        }
    }
    /// <summary>
    /// A finger's screen position from the previous frame.
    /// </summary>
    private class TrackedTouch
    {
        public int fingerId;
        public Vector2 position;
        public TrackedTouch(int fingerId, Vector2 position)
        {
            this.fingerId = fingerId;
            this.position = position;
        }
    }

    List<TrackedObject> trackedObjectList = new List<TrackedObject>();
    List<TrackedTouch> trackedTouchList = new List<TrackedTouch>();
  
	// Use this for initialization
    void Start()
    {
        parentCamera = Camera.main;
    }

    /// <summary>
    /// Uses a static event, so subscribers hear touch-downs from every listener instance.
    /// </summary>
    public static event TouchCallBack TouchCallBackOnTouchDownEvent = delegate { };

	/// <summary>
	/// The object under a screen point, found the way colliderMode says; null when nothing is hit.
	/// </summary>
	GameObject ObjectAt(Vector3 screenPos)
	{
		switch (colliderMode)
		{
			case ColliderMode.Collider:
				{
					// The 3D ray runs up to the camera's far clip plane and only hits layers in
					// its culling mask.
					Ray ray = parentCamera.ScreenPointToRay(screenPos);
					RaycastHit hit;
					bool rayHit = Physics.Raycast(ray, out hit, parentCamera.farClipPlane, parentCamera.cullingMask);
					return rayHit ? hit.collider.gameObject : null;
				}

			case ColliderMode.Collider2D:
				{
					Vector3 touchPos = parentCamera.ScreenToWorldPoint(screenPos);
					Vector2 point = new Vector2(touchPos.x, touchPos.y);
					// The depth range is the camera's near and far clip distances, offset by this
					// object's z position.
					Collider2D hit = Physics2D.OverlapPoint(point, parentCamera.cullingMask,transform.position.z+parentCamera.nearClipPlane,transform.position.z+parentCamera.farClipPlane);
					return (hit != null) ? hit.gameObject : null;
				}
		}
		return null;
	}

    // Update is called once per frame
	void Update () {
        if (this.enabled == true)
        {
            foreach (Touch touch in Input.touches)
            {
                GameObject objectHit = ObjectAt(touch.position);

                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        if (objectHit != null)
                        {
                            // An object already held by another finger is not tracked again, so a
                            // second finger on it raises no touch-down.
                            if (trackedObjectList.Exists(trObj => trObj.gameObject == objectHit) == false)
                            {
                                trackedObjectList.Add(new TrackedObject(touch, objectHit));
                                TouchCallBackOnTouchDownEvent(touch,objectHit);
                            }
                        }
                        break;

                    case TouchPhase.Ended:
                        {
                            bool exists = trackedObjectList.Exists(trObj => trObj.touch.fingerId == touch.fingerId);
                            GameObject trackedObj = exists ? trackedObjectList.Find(trObj => trObj.touch.fingerId == touch.fingerId).gameObject : null;
                            if (exists)
                            {
                                // OnTouchUpAsButton is sent only when the finger lifts over the
                                // object it went down on. OnTouchUp is always sent to the grabbed
                                // object.
                                if(trackedObj == objectHit)
                                {
                                    trackedObj.SendMessage("OnTouchUpAsButton", touch, SendMessageOptions.DontRequireReceiver);
                                    trackedObj.SendMessage("OnTouchUp", touch, SendMessageOptions.DontRequireReceiver);
                                }
                                else
                                {
                                    trackedObj.SendMessage("OnTouchUp", touch, SendMessageOptions.DontRequireReceiver);
                                }
                            }
                            trackedObjectList.RemoveAll(trObj => trObj.touch.fingerId == touch.fingerId);
                        }
                        break;

                    case TouchPhase.Moved:
                        {
                            // On a finger's first recorded frame there is no previous position, so
                            // the current one is used. Then old equals new and only OnTouchOver
                            // fires.
                            Vector3 pos = trackedTouchList.Exists(trTch => trTch.fingerId == touch.fingerId) ? trackedTouchList.Find(trTch => trTch.fingerId == touch.fingerId).position : touch.position;
                            // The old hit uses the same collider mode as the current hit.
                            GameObject objectHitOld = ObjectAt(pos);

                            bool exists = trackedObjectList.Exists(trObj => trObj.touch.fingerId == touch.fingerId);
                            GameObject trackedObj = exists ? trackedObjectList.Find(trObj => trObj.touch.fingerId == touch.fingerId).gameObject : null;
                            if (exists)
                            {
                                trackedObj.SendMessage("OnTouchDrag", touch, SendMessageOptions.DontRequireReceiver);
                            }

                            // When the object under the finger has not changed, it gets
                            // OnTouchOver. When the finger crosses from one object to another, the
                            // new object gets OnTouchEnter and the old one gets OnTouchExit.
                            if (objectHit == objectHitOld)
                            {
                                if (objectHit != null)
                                {
                                    objectHit.SendMessage("OnTouchOver", touch, SendMessageOptions.DontRequireReceiver);
                                }
                            }
                            else
                            {
                                if (objectHit != null)
                                {
                                    objectHit.SendMessage("OnTouchEnter", touch, SendMessageOptions.DontRequireReceiver);
                                }
                                if (objectHitOld != null)
                                {
                                    objectHitOld.SendMessage("OnTouchExit", touch, SendMessageOptions.DontRequireReceiver);
                                }
                            }
                        }
                        break;
                        
                    case TouchPhase.Stationary:
                        {
                            bool exists = trackedObjectList.Exists(trObj => trObj.touch.fingerId == touch.fingerId);
                            GameObject trackedObj = exists ? trackedObjectList.Find(trObj => trObj.touch.fingerId == touch.fingerId).gameObject : null;
                            if (exists)
                            {
                                trackedObj.SendMessage("OnTouchDrag", touch, SendMessageOptions.DontRequireReceiver);
                            }
                            
                            if (objectHit != null)
                            {
                                objectHit.SendMessage("OnTouchOver", touch, SendMessageOptions.DontRequireReceiver);
                            }
                        }
                        break;
                        
                    case TouchPhase.Canceled:
                        {
                            // A canceled touch drops its tracking without sending any message.
                            trackedObjectList.RemoveAll(trObj => trObj.touch.fingerId == touch.fingerId);
                        }
                        break;
                }
            }
            // The position snapshot is rebuilt after the phases are handled, so next frame's Moved
            // case sees this frame's positions.
            trackedTouchList.Clear();

            foreach (Touch touch in Input.touches)
            {
                trackedTouchList.Add(new TrackedTouch(touch.fingerId, touch.position));
            }
        }
	}
}
