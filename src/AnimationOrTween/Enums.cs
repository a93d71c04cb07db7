/*
 * Playback direction and enable rules, where Direction uses -1 and 1 as signs and 0 for Toggle.
 */
namespace AnimationOrTween
{
	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
		IgnoreDisabledState
	}

	public enum Direction
	{
		Reverse = -1,
		Toggle,
		Forward
	}
}
