using System;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.ScreenDesigner.Interfaces;

namespace NORREFEN.SelraTor.ScreenDesigner.DragDrop
{
    /// <summary>
    /// Checks the controls make before they take a value or send one.
    /// </summary>
    public static class ConnectionPropertyExtension
    {
        /// <summary>True when the event carries a value for the control.</summary>
        public static bool HasValue(this IControlInterface control, SelraTorEventArgs e)
        {
            return control != null && e != null && e.Value != null;
        }

        /// <summary>True when at least one connection of the control is bound.</summary>
        public static bool HasConnections(this IControlInterface control)
        {
            var properties = control?.ConnectionProperties;
            if (properties == null)
                return false;

            foreach (ConnectionProperty property in properties)
                if (property != null && !String.IsNullOrWhiteSpace(property.ConnectionString))
                    return true;

            return false;
        }
    }
}
