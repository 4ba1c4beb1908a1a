using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using NORREFEN.SelraTor.Controls.ResourceManager;
using NORREFEN.SelraTor.ScreenDesigner.Controls;

namespace NORREFEN.SelraTor.Controls.Skins
{
    /// <summary>
    /// Holds the skins, applies the chosen one to the drawing settings and tells the controls
    /// (SkinChangeStarted, SkinChangeFinished); replaces the background images registered by key.
    /// </summary>
    public static class SkinManager
    {
        private static readonly List<ISkinReplaceBackgroundImage> backgroundImagesToReplace = new List<ISkinReplaceBackgroundImage>();

        static SkinManager()
        {
            var standard = new Skin("Standard", DrawingSettings.General.Active1, true);
            Skins.Add(standard);
            ActiveSkin = standard;
        }

        public static event EventHandler SkinChangeStarted;

        public static event EventHandler SkinChangeFinished;

        /// <summary>The skins to choose from; a host adds its skins here.</summary>
        public static List<Skin> Skins { get; } = new List<Skin>();

        public static Skin ActiveSkin { get; private set; }

        /// <summary>Background images by key, used for the registered controls' ImageKey.</summary>
        public static Dictionary<string, Image> BackgroundImages { get; } = new Dictionary<string, Image>();

        /// <summary>Makes the skin the active one; null or the active skin changes nothing.</summary>
        public static void SetSkin(Skin skin)
        {
            if (skin == null || skin == ActiveSkin)
                return;

            SkinChangeStarted?.Invoke(null, EventArgs.Empty);
            try
            {
                ActiveSkin = skin;
                DrawingSettings.ApplyActiveColor(skin.ActiveColor);
                foreach (var control in backgroundImagesToReplace.ToList())
                    ReplaceBackgroundImage(control);
            }
            finally
            {
                SkinChangeFinished?.Invoke(null, EventArgs.Empty);
            }
        }

        public static void AddBackgroundImageToReplace(ISkinReplaceBackgroundImage control)
        {
            if (control == null)
                return;
            if (!backgroundImagesToReplace.Contains(control))
                backgroundImagesToReplace.Add(control);
            ReplaceBackgroundImage(control);
        }

        public static void RemoveBackgroundImageToReplace(ISkinReplaceBackgroundImage control)
        {
            backgroundImagesToReplace.Remove(control);
        }

        private static void ReplaceBackgroundImage(ISkinReplaceBackgroundImage control)
        {
            if (!string.IsNullOrWhiteSpace(control.ImageKey) && BackgroundImages.TryGetValue(control.ImageKey, out var image))
                control.BackgroundImage = image;
        }
    }
}
