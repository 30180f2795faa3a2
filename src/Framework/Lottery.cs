using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Draws one of the items, each as likely as the others.
/// </summary>
public class Lottery {
	public T ChooseOne<T>(IEnumerable<T> items) {
		var list = items.ToList();
		return list[UnityEngine.Random.Range(0, list.Count)];
	}
}
