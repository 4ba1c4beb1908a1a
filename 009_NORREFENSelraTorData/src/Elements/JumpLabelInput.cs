/*
 * A serializable, sealed JumpLabelTarget whose internal constructor passes connector, target and
 * parent straight to the base.
 */
using System;

namespace NORREFEN.SelraTor.Data.Elements
{
    [Serializable]
    public sealed class JumpLabelInput : JumpLabelTarget
    {
        internal JumpLabelInput(SelraTorConnector connector, SelraTorConnector target, DesignBlock parent) : base(connector, target, parent)
        {
        }
    }
}
