/*
 * Holds a serializable pair of active and inactive images plus a settable Tag for caller data; the
 * two images are set only by the constructors and have no setters.
 */
using System;
using System.Drawing;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    [Serializable]
    public sealed class ListViewItem
    {
        //*********
        // private
        //*********
        // variables
        private Image mActive;
        private Image mInactive;
        private Object mTag;

        //********
        // public
        //********
        // properties
        public Image Active
        {
            get { return mActive; }
        }

        public Image Inactive
        {
            get { return mInactive; }
        }
        public Object Tag
        {
            get { return mTag; }
            // Object comparison, so assigning the same reference is skipped.
            set { if (mTag != value) mTag = value; }
        }

        public ListViewItem(Image active, Image inactive)
        {
            mActive = active;
            mInactive = inactive;
        }
        /// <summary>
        /// Chains to the two-image constructor first, then stores the tag.
        /// </summary>
        public ListViewItem(Image active, Image inactive, Object tag) : this(active, inactive)
        {
            mTag = tag;
        }
    }
}
