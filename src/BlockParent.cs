/*
 * Base behaviour for block child objects: a reference to the owning Block plus overridable
 * lifecycle and click hooks.
 */
using UnityEngine;
public  class BlockParent : MonoBehaviour {
	public Block parent;
	protected virtual void OnEnable(){}
	protected virtual void OnDisable(){}

	
	protected delegate void BlockCallBack();
	
	protected bool isClicked;
	
	public virtual void InitialAction() {}
	
	public virtual void OpenAction(){}
	
	public virtual void ClickAction(){}
	
	
	
}
