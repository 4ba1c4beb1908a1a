using System.ComponentModel;

namespace NORREFEN.SelraTor.ScreenDesigner.Interfaces
{
    /// <summary>
    /// An interface for a security level.
    /// </summary>
    public interface ISecurityLevel
    {
        /// <summary>
        /// Gets or sets the security level.
        /// </summary>
        /// <value>
        ///  The security level.
        /// </value>
        [Category("Security"),
        Description("Get or sets the security level of control instance.")]
        int SecurityLevel { get; set; }

    }
}
