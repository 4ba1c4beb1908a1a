using System;
using System.Collections.Generic;
using System.Linq;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.PBXCommon.CANDataModel;
using NORREFEN.SelraTor.Data.PBXCommon.Helpers;

namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.CANConfguration
{
    /// <summary>
    /// The CAN configuration of a client: its CAN signals, kept as XML in the client's wizard
    /// property <see cref="PropertyName"/>.
    /// </summary>
    [Serializable]
    public class CANConfigModel
    {
        /// <summary>
        /// Name of the client's wizard property that holds the model.
        /// </summary>
        public const string PropertyName = "CANConfigModel";

        private List<CANSignal> signals = new List<CANSignal>();

        public List<CANSignal> Signals
        {
            get { return signals; }
        }

        /// <summary>
        /// The model stored in the client, or null when the client has no CAN configuration (a
        /// model in the legacy form is not read).
        /// </summary>
        public static CANConfigModel Load(SelraTorClient client)
        {
            return SaveLoadHelper.ReadPropertyFromClient<CANConfigModel>(PropertyName, client);
        }

        /// <summary>
        /// The output signals that belong to a function block.
        /// </summary>
        public IEnumerable<CANSignal> GetOutputSignalsWithFbs()
        {
            return signals.Where(signal => signal is CANSignal_Out_SIG && signal.FunctionBlockId != Guid.Empty);
        }
    }
}
