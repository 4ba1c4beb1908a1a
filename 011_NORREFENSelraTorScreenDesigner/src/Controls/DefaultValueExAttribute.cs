using System;
using System.ComponentModel;

using NORREFEN.SelraTor.Controls.ResourceManager;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    /// <summary>
    /// A default value taken from the drawing settings of the active skin: the path names a group and
    /// a member of <see cref="DrawingSettings"/>, for example "ScrollBar.ThumbBackColor".
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class DefaultValueExAttribute : DefaultValueAttribute
    {
        public DefaultValueExAttribute(Type type, string path)
            : base(type, string.Empty)
        {
            Path = path;
        }

        public string Path { get; }

        /// <summary>The setting's current value (it follows the skin).</summary>
        public override object Value => DrawingSettings.GetValue(Path);
    }
}
