/*
 * Describes a text notification: text, position, colours, prefab and scale. Defaults of a 0.2
 * delay and order 3 on the gui layer can be overridden through the builder methods.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


using I2.Loc;

public struct TextNotificationRes {
	public string val;
	public Vector3 pos;
	public Color[] cols;
	public float delay;

	public string prefabID;
	public string layerID;
	public int layerOrder;

	public float scale;

	public TextNotificationRes (string val, Vector3 pos, Color[] cols, string prefabID, float scale) {

		this.scale = scale;

		this.delay = 0.2f;
		this.val = val;
		this.pos = pos;
		this.cols = cols;
		this.prefabID = prefabID;
		this.layerID = "gui";
		this.layerOrder = 3;
	}

	/// <summary>
	/// Sets the field on this value and returns a copy, so calls chain after the constructor.
	/// </summary>
	public TextNotificationRes AddDelay(float delay) {
		this.delay = delay;
		return this;
	}

	public TextNotificationRes AddOrder (string layerID, int layerOrder) {
		this.layerID = layerID;
		this.layerOrder = layerOrder;
		return this;
	}
}
