using System.Drawing;

namespace NORREFEN.SelraTor.Controls.Skins
{
    /// <summary>A skin: its name and the active colour it gives the controls.</summary>
    public class Skin
    {
        public Skin(string name, Color activeColor, bool isDefault = false)
        {
            Name = name;
            ActiveColor = activeColor;
            IsDefault = isDefault;
        }

        public string Name { get; }

        public Color ActiveColor { get; }

        /// <summary>True for a skin shipped with the library (not chosen by the user).</summary>
        public bool IsDefault { get; }

        public override string ToString() => Name;
    }
}
