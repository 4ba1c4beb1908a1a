/*
 * Splits a string on one separator into a StringCollection, dropping empty pieces; null or empty
 * input gives an empty collection.
 */
using System;
using System.Collections.Specialized;

namespace NORREFEN.Common {
	public static class StringOperations {
		#region Methods
		public static StringCollection ToStringCollection(this String value, char separator = ';') {
			StringCollection ret;
			if (String.IsNullOrEmpty(value))
				return new StringCollection();

			// With the default separator, "a;;b;" yields two items.
			string[] strings = value.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries);
			StringCollection collection = new StringCollection();
			collection.AddRange(strings);
			ret = collection;

			return ret;
		}
		#endregion
	}
}
