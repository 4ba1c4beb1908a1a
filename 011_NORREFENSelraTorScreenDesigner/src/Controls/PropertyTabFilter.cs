using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    /// <summary>
    /// Shared functions for the property filtering
    /// </summary>
    internal static class PropertyTabFilter
    {
        /// <summary>
        /// Names of properties that are filtered even when they are on the designer's ignore list
        /// </summary>
        private static readonly List<string> PropertiesNotIgnored = new List<string> { "", "" };

        /// <summary>
        /// Removes the specified property categories and properties and returns the result
        /// </summary>
        /// <param name="component">The parent component to get the properties for</param>
        /// <param name="attributes">The attributes that every item should have</param>
        /// <param name="invalidCategories">An enumeration of the property categories to remove</param>
        /// <param name="hiddenProperties">An enumeration of the property names to remove</param>
        /// <param name="userModes">An enumeration of the user modes which are allowed</param>
        public static PropertyDescriptorCollection LimitProperties(object component, Attribute[] attributes, string[] invalidCategories, string[] hiddenProperties, params ControlUserModes[] userModes)
        {
            // This is the descriptor lookup by name. A public property with no matching
            // descriptor, for example one filtered out by attributes or browsability, is skipped.
            var propertyDescriptors = TypeDescriptor.GetProperties(component, attributes);

            var propertyDescriptorCollection = new List<PropertyDescriptor>();

            // The loop walks reflected public instance properties rather than the descriptors, so
            // each property's custom attributes can be read.
            var propertyInfos = component.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

            for (int propertyCount = 0; propertyCount < propertyInfos.Length; propertyCount++)
            {
                var propertyInfo = propertyInfos[propertyCount];

                var propertyDescriptor = propertyDescriptors[propertyInfo.Name];

                if (propertyDescriptor == null)
                    continue;

                // For a Control, a property whose category is in the invalid list is dropped.
                // Other components skip the category check.
                if (component is Control && !Excluded(propertyDescriptor, invalidCategories))
                    continue;

                // Names listed in PropertiesNotIgnored bypass the designer's ignore list. All
                // other ignored names are never shown.
                if (!PropertiesNotIgnored.Contains(propertyInfo.Name) && NORREFENFormCtrls.PropertiesToIgnore.Contains(propertyInfo.Name))
                    continue;

                bool handledProperty = false;

                // Inherited attributes are included, so a mode attribute on a base property also
                // decides visibility in an override.
                var type = Attribute.GetCustomAttributes(propertyInfo);

                for (int usermodeAttributeCounter = 0; usermodeAttributeCounter < type.Length; usermodeAttributeCounter++)
                {
                    var controlUserModeAttribute = type[usermodeAttributeCounter] as ControlUserModeAttribute;

                    if (controlUserModeAttribute == null)
                        continue;

                    // Only the first ControlUserModeAttribute found decides the result. Any later
                    // mode attributes on the same property are ignored.
                    var mode = userModes.Contains(controlUserModeAttribute.Mode);

                    if (mode)
                        propertyDescriptorCollection.Add(propertyDescriptor);

                    handledProperty = true;
                    break;
                }

                // The hidden list is consulted only when no mode attribute decided the result. An
                // allowed mode attribute therefore shows a property even if its name is hidden.
                if (!handledProperty && hiddenProperties.Contains(propertyInfo.Name))
                    handledProperty = true;

                if (!handledProperty)
                    propertyDescriptorCollection.Add(propertyDescriptor);
            }

            var col = new PropertyDescriptorCollection(propertyDescriptorCollection.ToArray());

            return col;
        }

        /// <summary>
        /// This returns true when the category is allowed, despite the method name. A null category
        /// is never in the list, so it passes.
        /// </summary>
        private static bool Excluded(PropertyDescriptor pd, params string[] inValids)
        {
            return !inValids.Contains(pd.Category);
        }
    }
}
