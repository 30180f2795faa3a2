using System.Collections;

/// <summary>
/// A state or screen: StateManager and ScreenRoot call OnEnter when it becomes current and OnExit
/// when it is left.
/// </summary>
public interface IState {
	void OnEnter(Hashtable parameters);
	void OnExit();
}
