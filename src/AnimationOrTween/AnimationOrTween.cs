namespace AnimationOrTween
{
	/// <summary>
	/// Animations can be played forward or backwards.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The values act as a sign for playback direction, with Toggle as 0.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Tween can either be disabled after playback completes, or retain its current state.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// The values match Direction, so a condition can be compared with a direction by casting
		/// both to int.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// Some tweens will disable their game objects if the animation is playing in reverse.
	/// For example a tween that fades out a widget will want to disable that widget's game
	/// object when done.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}

	/// <summary>
	/// Used by UI events. Determines what to do with the animation if it's currently playing.
	/// </summary>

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
