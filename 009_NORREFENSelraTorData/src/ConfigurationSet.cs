/*
 * Drives how connector and catalogue properties are edited as text in a type-descriptor-based
 * editor. DefaultValueStringConverter offers a closed true/false choice only when the edited
 * instance, whether single or an array from a multi-selection, is Boolean-typed.
 * PlaceholderConverter shows a connector's stored description in place of the incoming text. When
 * text is entered, it copies that text into the Description of every selected connector.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using NORREFEN.Common;
using NORREFEN.SelraTor.Data.Elements;

#endregion


namespace NORREFEN.SelraTor.Data
{
    public class DefaultValueStringConverter : StringConverter
    {
        /// <summary>
        /// Both this and GetStandardValuesExclusive use the same check, so the editor shows either
        /// a fixed true/false list or free text, never an editable list.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return IsBooleanSelection(context); }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return IsBooleanSelection(context); }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Always the two StringTool constants, in that order; the editor only uses them when
            // GetStandardValuesSupported returned true.
            return new StandardValuesCollection(new string[] { StringTool.True, StringTool.False });
        }

        /// <summary>
        /// True only if nothing in the selection is known to be non-Boolean. For example, an array
        /// of two Boolean catalogues and one Integer catalogue returns false at the third element.
        /// </summary>
        private bool IsBooleanSelection(ITypeDescriptorContext context)
        {
            // Without an instance there is nothing to inspect, so the dropdown is withheld.
            if (context == null || context.Instance == null) return false;

            SelraTorConnectorCatalogue[] catalogues = context.Instance as SelraTorConnectorCatalogue[];
            if (catalogues != null)
            {
                foreach (SelraTorConnectorCatalogue catalogue in catalogues)
                {
                    // A null array element also disables the dropdown, so a partial selection
                    // never gets a Boolean-only list.
                    if (catalogue == null || catalogue.DataType != SelraTorDataType.Boolean) return false;
                }
            }

            SelraTorConnector[] connectors = context.Instance as SelraTorConnector[];
            if (connectors != null)
            {
                foreach (SelraTorConnector connector in connectors)
                {
                    if (connector == null || connector.Catalogue.DataType != SelraTorDataType.Boolean) return false;
                }
            }

            SelraTorConnectorCatalogue singleCatalogue = context.Instance as SelraTorConnectorCatalogue;
            if (singleCatalogue != null && singleCatalogue.DataType != SelraTorDataType.Boolean) return false;

            SelraTorConnector singleConnector = context.Instance as SelraTorConnector;
            if (singleConnector != null && singleConnector.Catalogue.DataType != SelraTorDataType.Boolean) return false;

            // Instances of any other type reach here too and get the true/false list.
            return true;
        }
    }

    public class PlaceholderConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) { return sourceType == typeof(string); }

        public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType) { return destinationType == typeof(string); }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
        {
            string a = value as string;
            if (a != null)
            {
                SelraTorConnector b = context.Instance as SelraTorConnector;
                // The incoming string is ignored, and the connector's mDescription field is
                // displayed instead.
                if (b != null) return b.mDescription;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            string a = value as string;
            if (a != null)
            {
                // A single connector or an array of connectors is collected into one list, so both
                // cases are updated by the same loop.
                List<SelraTorConnector> y = new List<SelraTorConnector>();
                SelraTorConnector s = context.Instance as SelraTorConnector;
                if (s != null)
                {
                    y.Add(s);
                }
                else
                {
                    SelraTorConnector[] by = context.Instance as SelraTorConnector[];
                    if (by != null) y.AddRange(by);
                }

                foreach (SelraTorConnector ex in y)
                {
                    ex.Description = a;
                }

                // The text is reported as converted only if at least one connector received it;
                // otherwise the base conversion handles the value.
                if (y.Count > 0) return a;
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
