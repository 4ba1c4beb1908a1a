/*
 * Tracks skin changes for every derived control and holds their shared drawing properties. The
 * constructor subscribes to the skin manager's start and finish events, and Dispose removes those
 * handlers. While UseSkin is true, each event first sets or clears the changing flag and then
 * calls the virtual hook. The default finish hook repaints the control. The drawing setters ignore
 * equal values and otherwise invalidate, so a repaint happens only on a real change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using NORREFEN.SelraTor.Controls.ResourceManager;
using NORREFEN.SelraTor.Controls.Skins;
using NORREFEN.SelraTor.ScreenDesigner.Interfaces;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    /// <summary>
    /// Base of the skinned screen-designer controls: it follows the skin manager (SkinChanging while a
    /// skin is applied, OnSkinChangeStarted / OnSkinChangeFinished), holds the drawing properties every
    /// control shares, and finds the screen viewer that hosts the control.
    /// </summary>
    [Serializable]
    [ToolboxItem(false)]
    public class BaseSkinControl : UserControl
    {
        /// <summary>
        /// Runtime-only flags are kept out of serialization, so a deserialized control starts with
        /// both set to false.
        /// </summary>
        [NonSerialized] private bool mSkinChanging;
        [NonSerialized] private bool mInitializeFinished;
        private bool mUseSkin = true;
        private bool mShowGlow;
        private bool mPlayAudioOnClick;
        /// <summary>
        /// The smoothing mode and outline colour defaults are read from the drawing settings once,
        /// when the control is created.
        /// </summary>
        private SmoothingMode mDrawingMode = DrawingSettings.General.DrawingMode;
        private Color mForeColorOutline = DrawingSettings.General.ForeColorOutline;

        public BaseSkinControl()
        {
            // Double-buffered user painting with a transparent back colour lets derived controls
            // draw everything themselves without flicker.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            // Assigning base.ForeColor skips any ForeColor override in a derived control.
            base.ForeColor = DrawingSettings.General.ForeColor;
            SkinManager.SkinChangeStarted += SkinManagerSkinChangeStarted;
            SkinManager.SkinChangeFinished += SkinManagerSkinChangeFinished;
        }

        /// <summary>True between the start and the end of a skin change.</summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool SkinChanging => mSkinChanging;

        /// <summary>True once the control has been loaded (OnLoad ran).</summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool InitializeFinished => mInitializeFinished;

        /// <summary>The screen viewer among the parents of this control, or null.</summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IScreenViewer ScreenViewer
        {
            get
            {
                // The nearest ancestor that implements IScreenViewer wins, even when an outer one
                // also does.
                for (Control parent = Parent; parent != null; parent = parent.Parent)
                {
                    if (parent is IScreenViewer viewer)
                        return viewer;
                }

                // Falls back to the containing form; the result is null when there is no form or
                // the form is not a viewer.
                return FindForm() as IScreenViewer;
            }
        }

        [Category("Skin"), DefaultValue(true), ControlUserMode(ControlUserModes.Expert)]
        public virtual bool UseSkin
        {
            get { return mUseSkin; }
            set
            {
                // An equal value returns before Invalidate, so setting the same value costs no
                // repaint.
                if (mUseSkin == value)
                    return;
                mUseSkin = value;
                Invalidate();
            }
        }

        [Category("Appearance"), DefaultValue(false), ControlUserMode(ControlUserModes.Intermediate)]
        public virtual bool ShowGlow
        {
            get { return mShowGlow; }
            set
            {
                if (mShowGlow == value)
                    return;
                mShowGlow = value;
                Invalidate();
            }
        }

        [Category("Behavior"), DefaultValue(false), ControlUserMode(ControlUserModes.Intermediate)]
        public virtual bool PlayAudioOnClick
        {
            get { return mPlayAudioOnClick; }
            // Only stored; the value is not used for drawing here, so no repaint is requested.
            set { mPlayAudioOnClick = value; }
        }

        [Category("Appearance"), DefaultValueEx(typeof(SmoothingMode), "General.DrawingMode"), ControlUserMode(ControlUserModes.Developer)]
        public virtual SmoothingMode DrawingMode
        {
            get { return mDrawingMode; }
            set
            {
                if (mDrawingMode == value)
                    return;
                mDrawingMode = value;
                Invalidate();
            }
        }

        [Category("Appearance"), DefaultValueEx(typeof(Color), "General.ForeColorOutline"), ControlUserMode(ControlUserModes.Expert)]
        public virtual Color ForeColorOutline
        {
            get { return mForeColorOutline; }
            set
            {
                if (mForeColorOutline == value)
                    return;
                mForeColorOutline = value;
                Invalidate();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Set after base.OnLoad, so Load event handlers still see InitializeFinished as false.
            mInitializeFinished = true;
        }

        /// <summary>Called when the skin manager starts to apply a skin.</summary>
        protected virtual void OnSkinChangeStarted(object sender, EventArgs e)
        {
        }

        /// <summary>Called when the skin manager has applied a skin; the control repaints.</summary>
        protected virtual void OnSkinChangeFinished(object sender, EventArgs e)
        {
            Invalidate();
        }

        private void SkinManagerSkinChangeStarted(object sender, EventArgs e)
        {
            // With UseSkin off, neither the flag nor the hook is touched. If UseSkin is switched
            // off mid-change, SkinChanging stays true until a later finish event arrives while
            // UseSkin is on.
            if (!mUseSkin)
                return;
            // The flag is set before the hook runs, so an override already sees SkinChanging as
            // true.
            mSkinChanging = true;
            OnSkinChangeStarted(sender, e);
        }

        private void SkinManagerSkinChangeFinished(object sender, EventArgs e)
        {
            if (!mUseSkin)
                return;
            // The flag is cleared before the hook, so the repaint in OnSkinChangeFinished draws
            // with SkinChanging false.
            mSkinChanging = false;
            OnSkinChangeFinished(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            // The handlers are removed whether or not disposing is true, so the manager stops
            // calling into a disposed control.
            SkinManager.SkinChangeStarted -= SkinManagerSkinChangeStarted;
            SkinManager.SkinChangeFinished -= SkinManagerSkinChangeFinished;
            base.Dispose(disposing);
        }
    }
}
