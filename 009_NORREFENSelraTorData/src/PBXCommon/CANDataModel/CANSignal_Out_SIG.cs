using System;

namespace NORREFEN.SelraTor.Data.PBXCommon.CANDataModel
{
    /// <summary>
    /// A signal that the controller sends: a CAN-Out block's input value goes into it.
    /// </summary>
    [Serializable]
    public class CANSignal_Out_SIG : CANSignal
    {
    }
}
