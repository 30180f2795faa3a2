/// <summary>
/// A saved model. Models.Get creates it, calls OnInitialize, then OnLoad with what OnSave
/// returned last time (a JSON value: dictionaries, lists, strings, numbers, bools) under
/// GetSaveKey.
/// </summary>
public interface IModel {
	string GetSaveKey();
	void OnInitialize();
	object OnSave();
	void OnLoad(object source);
}
