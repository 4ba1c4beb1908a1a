/*
 * A sealed jump label that registers its connector in the published-connector list held by the
 * connector's Elements when it is constructed.
 */
namespace NORREFEN.SelraTor.Data.Elements
{
    using System;
    using System.ComponentModel.Design;
    using System.Linq;
    using System.Xml.Serialization;
    using NORREFEN.Data;
    using NORREFEN.Data.Elements;
    using NORREFEN.Data.Elements.Logging;
    using static SelraTorElements;

    /// <summary>
    /// Represents single jump label public output.
    /// </summary>
    [Serializable()]
    public sealed class JumpLabelPublished : JumpLabelBase
    {
        internal JumpLabelPublished(SelraTorConnector connector, DesignBlock parent)
          : base(connector, parent)
        {
            // The Contains check keeps the list free of duplicates when several labels are built
            // for one connector.
            if (this.Connector.Elements.mElementPublishedConnectors.Contains(this.Connector) == false)
            {
                this.Connector.Elements.mElementPublishedConnectors.Add(this.Connector);
            }
        }
    }
}
