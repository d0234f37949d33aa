/*
 * Declares the enumerations used for tweens: when a tween disables its object, which way it plays,
 * how a disabled target is handled, and which input event starts it.
 */
using UnityEngine;

namespace AnimationOrTween
{
    /// <summary>
    /// Tween's disable condition.
    /// </summary>

    public enum DisableCondition
    {
        /// <summary>
        /// DisableAfterReverse is -1 and DisableAfterForward becomes 1, the same numbers as
        /// Direction.Reverse and Direction.Forward.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable,
        DisableAfterForward,
    }

    /// <summary>
    /// What happens when the tween.
    /// </summary>

    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    public enum EnableCondition
    {
        DoNothing,
        EnableThenPlay,
        IgnoreDisabledState,
    };

    public enum Trigger
    {
        OnClick,
        OnHover,
        OnPress,
        OnHoverTrue,
        OnHoverFalse,
        OnPressTrue,
        OnPressFalse,
        OnActivate,
        OnActivateTrue,
        OnActivateFalse,
        OnDoubleClick,
        OnSelect,
        OnSelectTrue,
        OnSelectFalse,
    }
}
