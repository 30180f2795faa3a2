using System;

/// <summary>
/// Raised before the switch: "from" is still the current state.
/// </summary>
public class StateChangingEventArgs : EventArgs {
	public readonly string from;
	public readonly string to;

	public StateChangingEventArgs(string from, string to) {
		this.from = from;
		this.to = to;
	}
}

/// <summary>
/// Raised after the switch: "to" is the current state.
/// </summary>
public class StateChangedEventArgs : EventArgs {
	public readonly string from;
	public readonly string to;

	public StateChangedEventArgs(string from, string to) {
		this.from = from;
		this.to = to;
	}
}
