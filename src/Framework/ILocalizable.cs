using System.Collections.Generic;

/// <summary>
/// Data whose texts are Localization keys.
/// </summary>
public interface ILocalizable {
	IEnumerable<string> localizeKeys { get; }
}
