using System;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    /// <summary>
    ///     Attribute that names the property a converter applies to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false)]
    public sealed class ConverterAttribute : Attribute
    {
        #region Methods

        /// <summary>
        /// With this overload PropertyName is never assigned, so it stays null.
        /// </summary>
        public ConverterAttribute()
        {
        }

        /// <summary>
        /// AllowMultiple is false, so a class or property carries at most one property name.
        /// </summary>
        public ConverterAttribute(string propertyName) : this()
        {
            PropertyName = propertyName;
        }

        #endregion Methods

        #region Public - Properties

        /// <summary>
        ///     Gets the name of the property.
        /// </summary>
        /// <value>The name of the property.</value>
        public string PropertyName { get; }

        #endregion Public - Properties
    }
}
