/*
 * Holds the settings of a constant-label node: a connector, which must not be null, and plain back
 * and fore colour properties. SetBackColor and SetForeColor do nothing, so colours change only
 * when the properties are assigned directly.
 */
using System;
using System.Drawing;
using NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.SelraTor.StructureEditor.Diagramming
{
    /// <summary>
    /// Provides settings for drawing input parameters
    /// </summary>
    public class SettingsConstantLabel : SettingsBase
    {
        #region Properties
        public override Color BackColor { get; set; }
        public override Color ForeColor { get; set; }
        public override SelraTorConnector Connector { get; }
        #endregion

        #region Constructor
        public SettingsConstantLabel(SelraTorConnector connector)
        {
            // A null connector throws here, which also makes FlagNodeConstantLabel's constructor
            // fail.
            Connector = connector ?? throw new ArgumentNullException(nameof(connector));

        }
        #endregion

        #region Methods

        public override void SetBackColor(Color color, bool recursive = false)
        {
        }

        public override void SetForeColor(Color color, bool recursive = false)
        {
        }
        #endregion
    }
}
