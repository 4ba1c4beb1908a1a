/*
 * A scrollable panel that takes part in skinning: setting a non-blank ImageKey registers it with
 * SkinManager as a control whose background image may be replaced, and clearing the key or
 * disposing the panel removes that registration. It also claims the arrow keys as input keys and
 * turns off automatic repaint on resize.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    [ToolboxBitmap(typeof(System.Windows.Forms.Panel))]
    [Serializable]
    public class Panel : ScrollableControl, ISkinReplaceBackgroundImage
    {
        #region Private Declarations

        private string mImageKey = String.Empty;

        #endregion Private Declarations

        #region Constructor/Destructor
        /// <summary>
        /// Constructor
        /// </summary>
        public Panel()
            : base()
        {
            // With ResizeRedraw off, a resize does not by itself invalidate the whole client area;
            // StandardDoubleClick on lets DoubleClick events be raised.
            this.SetStyle(ControlStyles.ResizeRedraw, false);
            this.SetStyle(ControlStyles.StandardDoubleClick, true);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Removal runs whether disposing is true or false, and before the base disposal.
            NORREFEN.SelraTor.Controls.Skins.SkinManager.RemoveBackgroundImageToReplace(this);
            base.Dispose(disposing);
        }
        #endregion Constructor/Destructor

        #region Public Properties

        /// <summary>
        /// Image Key
        /// </summary>
        [System.ComponentModel.Category("Skin")]
        [System.ComponentModel.DefaultValue(typeof(string), "")]
        [ControlUserMode(ControlUserModes.Beginner)]
        public string ImageKey
        {
            get
            {
                return mImageKey; 
            }
            set
            {
                mImageKey = value;
                // The value is stored as given, and whitespace then decides registration: null, ""
                // or "  " unregister the panel while "Logo" registers it; setting the same
                // non-blank key twice calls Add twice.
                if (String.IsNullOrWhiteSpace(mImageKey))
                    NORREFEN.SelraTor.Controls.Skins.SkinManager.RemoveBackgroundImageToReplace(this);
                else
                    NORREFEN.SelraTor.Controls.Skins.SkinManager.AddBackgroundImageToReplace(this);
            }
        }

        #endregion Public Properties

        #region Protected

        /// <summary>
        /// Called when the container requires the input property, such as the 
        /// arrow keys, for itself rather than for navigation between forms.
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool IsInputKey(Keys keyData)
        {
            bool fReturn = false;

            // Returning true for the four arrow keys makes them count as input keys, so they reach
            // this panel's key events instead of being used for focus navigation; every other key
            // keeps the base decision.
            switch (keyData)
            {
                // Arrows Keys shouldn't do anything
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    fReturn = true;
                    break;
                default:
                    fReturn = base.IsInputKey(keyData);
                    break;
            }

            return fReturn;
        }
        #endregion Protected
    }
}
