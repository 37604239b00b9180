/*
 * Enumerations for what triggers a tween or animation, which way it plays, and whether its object
 * is disabled after playing or enabled before it.
 */
namespace AnimationOrTween
{
	[DoNotObfuscateNGUI]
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

	[DoNotObfuscateNGUI]
	public enum Direction
	{
	    /// <summary>
	    /// Direction and DisableCondition share one sign convention: -1 means reverse, 1 forward,
	    /// and 0 neither.
	    /// </summary>
	    Reverse = -1,
	    Toggle = 0,
	    Forward = 1,
	}

	[DoNotObfuscateNGUI]
	public enum DisableCondition
	{
	    DisableAfterReverse = -1,
	    DoNotDisable = 0,
	    DisableAfterForward = 1,
	}

	[DoNotObfuscateNGUI]
	public enum EnableCondition
	{
	    DoNothing = 0,
	    EnableThenPlay = 1,
	    IgnoreDisabledState = 2,
	}
}
