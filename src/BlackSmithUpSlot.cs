/*
 * Drives one blacksmith upgrade slot in the UI by showing the next price or a localized max label,
 * blinking a plus sprite when a value rises, and flashing the price red when resources are short.
 */
using I2.Loc;
using UnityEngine;

public class BlackSmithUpSlot : MonoBehaviour
{
    [SerializeField]
    private string[] prices = new string[] { "0", "50", "75", "100", "125", "150" };

    [SerializeField]
    private tk2dSpriteAnimator blink_plus;

    [SerializeField]
    private tk2dTextMesh txt_price;

    [SerializeField]
    private GameObject obj_button;

    [SerializeField]
    private GameObject obj_price;

    public void CheckSlot()
    {

    }

    public void IncreaseVal()
    {
        blink_plus.gameObject.SetActive(true);
        // Hides the blinker again once its animation completes.
        blink_plus.SetCompleteEvent((_anim) =>
        {
            blink_plus.gameObject.SetActive(false);
        });

        blink_plus.Play();
    }

    public void LackOfResource()
    {
        // Completes any running tweens on the price text first so repeated calls don't stack.
        Go.tweensWithTarget(txt_price).ForEach(_obj =>
        {
            _obj.complete();
        });

        // Six ping-pong iterations of 0.1 s each flash the text red.
        Go.to(txt_price, 0.1f, new GoTweenConfig().tk2dColorProp(new Color(1, 0, 0, 1)).setIterations(6, GoLoopType.PingPong));
    }

    public void CheckOver(bool isOver, int lvl)
    {
        // At max level, the price and button objects are hidden.
        if (isOver)
        {
            txt_price.text = ScriptLocalization.Get("Blacksmith/Max");
            obj_button.SetActive(false);
            obj_price.SetActive(false);
        }
        else
        {
            txt_price.text = prices[lvl];
            obj_button.SetActive(true);
            obj_price.SetActive(true);
        }
    }
}
