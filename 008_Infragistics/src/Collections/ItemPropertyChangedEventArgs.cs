using System.ComponentModel;
namespace Infragistics.Collections
{
	/// <summary>
	/// This is a simple object used to tell the listeners of this property
	/// which item changed and which property was changed.
	/// </summary>
    internal class ItemPropertyChangedEventArgs : PropertyChangedEventArgs
	{
        /// <summary>
        /// Item is stored exactly as passed, with no validation, alongside the property name kept
        /// by the base PropertyChangedEventArgs.
        /// </summary>
        private object _item;
		/// <summary>
		/// Initializes an instance of ItemPropertyChangedEventArgs.
		/// <param name="item">The item that was changed on the object.</param>
		/// <param name="propertyName">The property that was changed on the item.</param>
		/// </summary>
        public ItemPropertyChangedEventArgs( object item, string propertyName ) : base( propertyName )
		{
			_item = item;
		}

		/// <summary>
		/// Returns the item that was changed.
		/// </summary>
		public object Item
		{
			get
			{
				return _item;
			}
		}
	}
}
