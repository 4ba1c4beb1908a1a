using System;
using System.ComponentModel;

namespace NORREFEN.SelraTor.Data.Elements
{
    /// <summary>
    /// A connector on the border of a container: its position among the inputs or outputs of
    /// the container and its display settings.
    /// </summary>
    [Serializable]
    public sealed class SelraTorContainerFlag
    {
        private readonly SelraTorConnector mConnector;

        private readonly SettingsContainerFlag mSettings;

        private int mIndex = -1;

        /// <summary>
        /// The container the flag belongs to. Files older than 2.8 lack it;
        /// <see cref="SelraTorContainer.UpgradeContainerFlags"/> sets it by reflection.
        /// </summary>
        internal readonly SelraTorContainer Parent;

        [Category("Data")]
        public SelraTorConnector Connector => mConnector;

        /// <summary>
        /// Position among the inputs or outputs of the container; -1 until it is set.
        /// </summary>
        [Category("Data")]
        public int Index
        {
            get => mIndex;
            set => mIndex = value;
        }

        [Category("Data")]
        public SettingsContainerFlag Settings => mSettings;

        [Category("Data")]
        public SelraTorContainer Container => Parent;

        // Names and texts shown for the flag, taken from its connector.
        [Category("Data")]
        public string Description => mConnector.Description;

        [Category("Data")]
        public string ShortName => mConnector.Catalogue.ShortName;

        [Category("Data")]
        public string FunctionBlockName => mConnector.FunctionBlock.Name;

        [Category("Data")]
        public string ConnectorName => mConnector.Catalogue.Name;

        internal SelraTorContainerFlag(SelraTorConnector connector, SelraTorContainer parent)
        {
            mConnector = connector ?? throw new ArgumentException(@"connector");
            Parent = parent;
            mSettings = new SettingsContainerFlag(this);
        }

        /// <summary>
        /// Copies the display settings of the original; the index is set on its own
        /// (<see cref="SelraTorContainer.SetIndex"/>).
        /// </summary>
        public void Clone(SelraTorContainerFlag original)
        {
            mSettings.Clone(original.Settings);
        }

        public override string ToString() => mConnector + " [" + mIndex + "]";
    }
}
