using System;

/// <summary>
/// Raised before the switch, to the state "to".
/// </summary>
public class StateChangingEventArgs : EventArgs {
	public readonly string to;

	public StateChangingEventArgs(string to) {
		this.to = to;
	}
}

/// <summary>
/// Raised after the switch from the state "from".
/// </summary>
public class StateChangedEventArgs : EventArgs {
	public readonly string from;

	public StateChangedEventArgs(string from) {
		this.from = from;
	}
}
