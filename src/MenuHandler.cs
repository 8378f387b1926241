/*
 * Base for menu controllers; buttons play its clickSound, then call a click hook that does nothing
 * unless overridden.
 */
using UnityEngine;

public abstract class MenuHandler : MonoBehaviour {
    public AudioClip clickSound;

    public virtual void ClickButton(MenuActionButtonScript button) { }
    public virtual void ClickChoiceButton(MenuChoiceButtonScript button) { }
    public virtual void ClickChoiceArrow(MenuChoiceArrowScript button) { }
}
