using System;
using System.Collections.ObjectModel;

namespace NORREFEN.SelraTor.ScreenDesigner.DragDrop
{
    /// <summary>
    /// The connections of a control, one <see cref="ConnectionProperty"/> per control element.
    /// </summary>
    [Serializable]
    public class ConnectionPropertyCollection : Collection<ConnectionProperty>
    {
        /// <summary>Clears the connection of every property; the properties stay.</summary>
        public void ClearConnections()
        {
            foreach (var property in this)
                property?.Clear();
        }

        /// <summary>Clears the connections of the collection; null is ignored.</summary>
        public static void ClearConnections(ConnectionPropertyCollection collection)
        {
            collection?.ClearConnections();
        }
    }
}
