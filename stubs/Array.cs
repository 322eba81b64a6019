/*
 * A small working replacement of the UnityScript runtime's dynamic Array (UnityScript.Lang.Array):
 * it starts with the items given, grows when an index past its end is set, and tells its length.
 */
using System.Collections.Generic;

namespace UnityScript.Lang {
	public class Array {
		private List<object> items;

		public Array(params object[] values) {
			items = new List<object>(values);
		}

		public int length => items.Count;

		public object this[int index] {
			get => items[index];
			set {
				while (items.Count <= index)
					items.Add(null);
				items[index] = value;
			}
		}
	}
}
