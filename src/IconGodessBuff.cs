/*
 * Makes a blessing icon that can be clicked. A left click casts a ray from the main camera and, if
 * this object's collider is hit, passes the icon to GodessMenu. Check and UnCheck switch the icon
 * between full color and dimmed gray.
 */
using UnityEngine;

public class IconGodessBuff : MonoBehaviour
{
    [SerializeField]
    tk2dBaseSprite spr_icon;

    [SerializeField]
    tk2dBaseSprite spr_border;

    public enum BLESSTYPE
    {
        HP,
        AT,
    }

    public BLESSTYPE blessType;

    public string blessIDLoc;


    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, Mathf.Infinity))
            {
                // Physics.Raycast reports only the nearest collider, so a collider in front of
                // this one blocks the click.
                if (hit.collider.gameObject == gameObject)
                {
                    GodessMenu.use.SelectBlessing(this);
                }
            }
        }
    }

    public void UnCheck()
    {
        spr_icon.color = new Color(.5f, .5f, .5f, 1);
    }

    public void Check()
    {
        spr_icon.color = new Color(1, 1, 1, 1);
    }
}
