/*
 * Handles mouse selection for buttons. On each left click, every Button instance raycasts from the
 * mouse. An instance runs _Click only when the hit collider is tagged btn and belongs to that same
 * instance. Hits tagged menuBtns or btn_upgrade are ignored. Any other hit, or no hit, calls
 * CheckForUnselect. The virtual hooks are empty here, for subclasses to fill.
 */
using UnityEngine;

public class Button : MonoBehaviour
{
    public static Button selectedButton;

   
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Physics.Raycast only detects 3D colliders.
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, Mathf.Infinity))
            {
                if (hit.collider.CompareTag("btn"))
                {
                    if (hit.collider.GetComponent<Button>() == this) _Click();
                }
				else if(hit.collider.CompareTag("menuBtns")) {
				
				} else if(hit.collider.CompareTag("btn_upgrade")) {

                } else {
                    CheckForUnselect();
                }

            }
            else
            {
                CheckForUnselect();
            }
        }
    }

   
    public virtual void FastUnselect()
    {

    }
    public virtual void _Click()
    {

    }
    public virtual void CheckForUnselect()
    {

    }
    public virtual void SelectUp()
    {

    }
    public virtual void Unselect()
    {

    }
}
