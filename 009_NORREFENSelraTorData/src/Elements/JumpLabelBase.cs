namespace NORREFEN.SelraTor.Data.Elements
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Linq;
    using System.Xml.Serialization;
    using NORREFEN.Data;
    using NORREFEN.Data.Elements;
    using NORREFEN.Data.Elements.Logging;
    using static SelraTorElements;

    /// <summary>
    /// Represents base class for <see cref="JumpLabelTarget"/> and <see cref="JumpLabelPublished"/>.
    /// </summary>
    [Serializable()]
    public abstract class JumpLabelBase
    {
        /// <summary>
        /// <see cref="DesignBlock"/> parent instance.
        /// </summary>
        protected readonly DesignBlock mParent = null;
        /// <summary>
        /// <see cref="SelraTorConnector"/> instance.
        /// </summary>
        protected readonly SelraTorConnector mConnector;
        /// <summary>
        /// Represents <see cref="SettingsJumpLabel"/> settings instance.
        /// </summary>
        protected readonly SettingsJumpLabel mSettings = null;

        /// <summary>
        /// Gets parent instance.
        /// </summary>
        public DesignBlock Parent
        {
            get { return this.mParent; }
        }

        /// <summary>
        /// Gets the source <see cref="SelraTorConnector"/> instance.
        /// </summary>
        [Description("Connector instance.")]
        public SelraTorConnector Connector
        {
            get { return this.mConnector; }
        }

        /// <summary>
        /// Gets whether <see cref="JumpLabelBase" /> instance is an input <see cref="SelraTorConnector"/> instance.
        /// </summary>
        [Description("Flag, whether JumpLabel is an input.")]
        public Boolean IsInput
        {
            get { return this.mConnector.IsInput; }
        }

        /// <summary>
        /// Gets associated <see cref="SettingsJumpLabel"/> instance.
        /// </summary>
        [Description("Settings of JumpLabel.")]
        public SettingsJumpLabel Settings
        {
            get { return (this.mSettings); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JumpLabelBase" /> class.
        /// </summary>
        /// <exception cref="System.ArgumentException">connector</exception>
        /// <exception cref="System.ArgumentException">parent</exception>
        /// <exception cref="System.ArgumentException">connector</exception>
        internal JumpLabelBase(SelraTorConnector connector, DesignBlock parent)
        {
            if (connector == null)
            {
                throw (new ArgumentException("connector"));
            }

            if (parent == null)
            {
                throw (new ArgumentException("parent"));
            }

            if (parent.Contains(connector) == false)
            {
                throw (new ArgumentException("connector"));
            }

            this.mParent = parent;
            this.mConnector = connector;

            this.mSettings = new SettingsJumpLabel(this);
        }

        /// <summary>
        /// Clones all members from original.
        /// </summary>
        /// <param name="original">Original instance.</param>
        /// <param name="resetLocation">Whether JumpLabel location should be reset.</param>
        public virtual void Clone(JumpLabelBase original, Boolean resetLocation)
        {
            this.mSettings.CopyFrom(original.Settings, resetLocation);
        }

        /// <summary>
        /// Returns a <see cref="String" /> that represents the <see cref="JumpLabelBase" />.
        /// </summary>
        /// <returns>
        /// A <see cref="String" /> that represents the <see cref="JumpLabelBase" />.
        /// </returns>
        public override String ToString()
        {
            return (this.mConnector.FunctionBlock.Name + " : " + this.mConnector.Catalogue.Name);
        }
    }
}
