/*
 * Callback type that receives a Unity Touch together with a GameObject.
 */
using UnityEngine;

public delegate void TouchCallBack(Touch touch, GameObject obj);
