/*
 * Returning true from GetStandardValuesSupported makes the grid offer a list, and
 * GetStandardValues fills it from the selected object. Single connectors, connector collections,
 * multi-selections made only of connectors and typed catalogues each get their valid modes from
 * Pooling, and anything else gets every enum value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.SelraTor.Data
{
    /// <summary>
    /// Offers in the property grid only the pooling modes that are valid for the selected
    /// connectors or connector catalogues.
    /// </summary>
    public class PoolingModeEnumConverter : EnumConverter
    {
        public PoolingModeEnumConverter(Type type) : base(type) { }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) => true;

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            IEnumerable<SelraTorPoolingMode> modes;

            // With no context the instance is null, so every mode is offered.
            var instance = context?.Instance;

            // An empty multi-selection passes the All check and reaches GetValidPoolingModes with
            // no connectors.
            if (instance is SelraTorConnector connector)
                modes = Pooling.GetValidPoolingModes(connector);
            else if (instance is IEnumerable<SelraTorConnector> connectors)
                modes = Pooling.GetValidPoolingModes(connectors.ToArray());
            else if (instance is object[] objects && objects.All(o => o is SelraTorConnector))
                modes = Pooling.GetValidPoolingModes(objects.Cast<SelraTorConnector>().ToArray());
            else if (instance is SelraTorConnectorCatalogue catalogue && catalogue.DataType != SelraTorDataType.None)
                modes = Pooling.GetValidPoolingModes(catalogue.DataType);
            else
                modes = Enum.GetValues(typeof(SelraTorPoolingMode)).Cast<SelraTorPoolingMode>().Distinct();

            return new StandardValuesCollection(modes.ToList());
        }
    }
}
