namespace NORREFEN.SelraTor.Data.Elements
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Xml.Serialization;
    using NORREFEN.Data;
    using NORREFEN.Data.Elements;
    using NORREFEN.Data.Elements.Logging;
    using static SelraTorElements;

    /// <summary>
    /// Represents single jump label target.
    /// </summary>
    [Serializable()]
    public class JumpLabelTarget : JumpLabelBase
    {
        /// <summary>
        /// Source <see cref="SelraTorConnector" /> instance.
        /// </summary>
        protected readonly SelraTorConnector mTarget = null;

        /// <summary>
        /// Gets the target <see cref="SelraTorConnector"/> instance.
        /// </summary>
        [Description("Source Connector instance.")]
        public SelraTorConnector Target
        {
            get { return this.mTarget; }
        }

        /// <summary>
        /// Gets the associated <see cref="SelraTorVariable"/> instance.
        /// </summary>
        public SelraTorVariable Variable
        {
            get { return (this.Connector.IsInput == true ? SelraTorElements.GetVariable(this.mTarget, this.mConnector) : SelraTorElements.GetVariable(this.mConnector, this.mTarget)); }
        }

        internal JumpLabelTarget(SelraTorConnector connector, SelraTorConnector target, DesignBlock parent)
          : base(connector, parent)
        {
            this.mTarget = target ?? throw new ArgumentException(nameof(target));
        }

        /// <summary>
        /// Returns a <see cref="string" /> that represents the <see cref="JumpLabelTarget" />.
        /// </summary>
        /// <returns>
        /// A <see cref="string" /> that represents the <see cref="JumpLabelTarget" />.
        /// </returns>
        public override string ToString()
        {
            return ((this.mTarget.FunctionBlock.Name + " : " + this.mTarget.Catalogue.Name));
        }
    }
}
