using System;

namespace NORREFEN.SelraTor.Data.Elements {
	/// <summary>
	/// This pairs two references. Lookups use reference identity and never Equals, so an equal but
	/// separate object does not match.
	/// </summary>
	[Serializable()]
	public sealed class RelationItem<T> where T : class {

        #region Fields

        private T					mItem1;
		private T					mItem2;

        #endregion

        #region Properties

        /// Gets type of Item1.
        /// <returns>The value of first relation item.</returns>
        public T Item1 {
            get { return mItem1; }
            // The setters are internal, so only this assembly can repoint a pair after
            // construction.
            internal set { mItem1 = value; }
        }

        /// Gets type of Item2.
        /// <returns>The value of second relation item.</returns>
        public T Item2 {
            get { return mItem2; }
            internal set { mItem2 = value; }
        }

        #endregion

        #region Initializers

        /// Initializes a new instance of the RelationItem class.
        /// <param name="item1">Item to set as Item1.</param>
        /// <param name="item2">Item to set as Item2.</param>
        public RelationItem(T item1, T item2) {
			mItem1 = item1;
			mItem2 = item2;
		}

        #endregion

        #region Utils

        /// Gets reference value of item which are bound through |RelationItem-T| class.
        ///With the item of items passed, return the item that is the pair of item passed.
        /// <param name="item">Item to compare.</param>
        /// <param name="items">Items to search in.</param>
        /// <returns>Item from another end (the relation item) of the RelationItem-T pair.</returns>
        public static T GetRelationItem(T item, params RelationItem<T>[] items) {
			// A null item is rejected because ReferenceEquals(null, null) is true and would match
			// any pair with an empty side.
			if (item == null) {
				throw new ArgumentException(message: nameof(item));
			}

			if (items == null) {
				throw new ArgumentException(message: nameof(item));
			}

			// This stays null when no pair holds the item.
			T returnValue = null;

			//search the relations for the given item
			for (int i = 0; i < items.Length; i++) {
				//get the item from collection
				RelationItem<T> relationItem = items[i];

				//test if it's the item which is wanted
				bool matchesItem1 = (object.ReferenceEquals(relationItem.Item1, item));

				//find relation type
				switch (matchesItem1) {
					// it is
					case true:
						// Item1 is tested first, so a pair that holds the item on both sides
						// returns the item itself.
						returnValue = relationItem.Item2;
						break;
					default:
						// No, try it at Item2
						bool matchesItem2 = (object.ReferenceEquals(relationItem.Item2, item));

						// test Item2
						switch (matchesItem2) {
							// it is
							case true:
								returnValue = relationItem.Item1;
								break;
						}
						break;
				}

				// break when found
				if (matchesItem1 || object.ReferenceEquals(relationItem.Item2, item)) break;
			}

			// The first matching pair in array order wins, and later pairs are never examined.
			return returnValue;
		}
        #endregion
    }
}
