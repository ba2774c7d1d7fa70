using UnityEngine;
using AnimationOrTween;

namespace AnimationOrTween
{
    /// <summary>
    /// Tween group determines the type of trigger that will cause it to begin to animate.
    /// </summary>

    public enum Trigger
    {
        OnClick = 0,
        OnHover = 1,
        OnPress = 2,
        OnHoverTrue = 3,
        OnHoverFalse = 4,
        OnPressTrue = 5,
        OnPressFalse = 6,
        OnActivate = 7,
        OnActivateTrue = 8,
        OnActivateFalse = 9,
        OnDoubleClick = 10,
        OnSelect = 11,    // Used with UICheckbox -- when it gets selected
        OnSelectTrue = 12,    // Used with UICheckbox -- when it becomes seelcted
        OnSelectFalse = 13,    // Used with UICheckbox -- when it becomes unselected
    }

    /// <summary>
    /// Disables or enables objects that are not currently active.
    /// </summary>

    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
    }

    /// <summary>
    /// What to do with objects after they finish animating.
    /// </summary>

    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }

    /// <summary>
    /// Direction the tweener is supposed to play in.
    /// </summary>

    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }
}
