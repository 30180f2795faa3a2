using System;
using System.Collections;
using System.Collections.Generic;

namespace FulcrumFramework {
	/// <summary>
	/// Named counters (items held, enemies defeated), saved with the models.
	/// </summary>
	public class CountModel : IModel {
		readonly Dictionary<string, Item> _items = new Dictionary<string, Item>();

		/// <summary>
		/// The item of that name; an unknown name starts at zero.
		/// </summary>
		public Item Select(string name) {
			Item item;
			if (!_items.TryGetValue(name, out item)) {
				item = new Item();
				_items.Add(name, item);
			}
			return item;
		}

		public string GetSaveKey() {
			return "CountModel";
		}

		public void OnInitialize() {
		}

		public object OnSave() {
			var dictionary = new Dictionary<string, object>();
			foreach (var pair in _items) {
				dictionary.Add(pair.Key, (long)pair.Value.count);
			}
			return dictionary;
		}

		public void OnLoad(object source) {
			var dictionary = source as IDictionary;
			foreach (DictionaryEntry entry in dictionary) {
				Select((string)entry.Key).count = Convert.ToInt32(entry.Value);
			}
		}

		public class Item {
			public int count;

			public void Up(int n) {
				count += n;
			}

			public void Acuire(int n) {
				count += n;
			}
		}
	}
}
