/*
 * A sealed JumpLabelTarget with no members of its own; all its state and checks come from the base
 * constructors.
 */
namespace NORREFEN.SelraTor.Data.Elements
{
    using System;
    using System.ComponentModel.Design;
    using System.Xml.Serialization;
    using NORREFEN.Data;
    using NORREFEN.Data.Elements;
    using NORREFEN.Data.Elements.Logging;
    using static SelraTorElements;

    /// <summary>
    /// Represents single jump label output.
    /// </summary>
    [Serializable()]
    public sealed class JumpLabelOutput : JumpLabelTarget
    {
        /// <summary>
        /// Throws if connector, parent or target is null, or if parent does not contain connector.
        /// </summary>
        internal JumpLabelOutput(SelraTorConnector connector, SelraTorConnector target, DesignBlock parent)
          : base(connector, target, parent)
        { }
    }
}
