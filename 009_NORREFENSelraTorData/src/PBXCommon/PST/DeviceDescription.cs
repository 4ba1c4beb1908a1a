using System;
using System.Collections.Generic;
using NORREFEN.SelraTor.Data.Elements.Events;
using NORREFEN.SelraTor.Data.PBXCommon.CANDataModel;

namespace NORREFEN.SelraTor.Data.PBXCommon.PST
{
    /// <summary>
    /// Description of a Powerbox device that older versions stored in a client of the
    /// configuration (wizard property <see cref="PropertyName"/>), binary serialized, with the
    /// CAN signals of the client (the legacy CAN model).
    /// </summary>
    [Serializable]
    public class DeviceDescription
    {
        /// <summary>
        /// Name of the client's wizard property that holds the description.
        /// </summary>
        public const string PropertyName = "DeviceDescription";

        /// <summary>
        /// Name of the assembly that held these classes when the description was stored.
        /// </summary>
        private const string LegacyAssemblyName = "NORREFEN.SelraTor.Data.PBXCommon";

        private List<CANSignal> canSignals = new List<CANSignal>();

        public List<CANSignal> CANSignals
        {
            get { return canSignals; }
        }

        /// <summary>
        /// Handler for ElementSerializationBinder.CustomBindToType while a configuration is read:
        /// types stored from the former PBXCommon assembly are bound to this assembly, also where
        /// they appear as arguments of generic types.
        /// </summary>
        public static void CustomBindToType(CustomBindToTypeEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            string currentName = typeof(DeviceDescription).Assembly.GetName().Name;

            if (e.AssemblyName != null && e.AssemblyName.Split(',')[0].Trim() == LegacyAssemblyName)
                e.AssemblyName = typeof(DeviceDescription).Assembly.FullName;

            if (e.TypeName != null && e.TypeName.Contains(", " + LegacyAssemblyName + ","))
                e.TypeName = e.TypeName.Replace(", " + LegacyAssemblyName + ",", ", " + currentName + ",");
        }
    }
}
