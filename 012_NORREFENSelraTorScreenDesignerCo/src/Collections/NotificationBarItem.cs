namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Xml.Serialization;
    using Controls;
    using Controls.Editor;

    /// <summary>
    /// Represents the notification bar item.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(NotificationBarItemTypeConverter))]
    [DesignTimeVisible(true)]
    public class NotificationBarItem
    {
        // data source
        private int mConnectionIDCounter;
        private int mConnectionIDImageIndex;
        private int mConnectionIDImpulse;
        private bool bShowZeroOfCounter;
        
        /// <summary>
        /// Readonly, so the collection instance never changes. It is excluded from XML and
        /// persisted by the designer through its content, while WebImages carries the rendered
        /// strip.
        /// </summary>
        private readonly ImageCollection mImages = new ImageCollection();
        private bool bUseActiveSkinColor = true;
        private bool mSelected;

        private int mCounter;
        private int mActiveImageIndex;

        // data source variables
        private string mDestinationScreen = String.Empty;
        private string mConnectionStringCounter = String.Empty;
        /// <summary>
        /// Each binding defaults to BigInt. ClearConnections restores the same value, so keep both
        /// places in step.
        /// </summary>
        private object mDataTypeCounter = SelraTor.Data.SelraTorDataType.BigInt;
        private string mConnectionStringImageIndex = String.Empty;
        private object mDataTypeImageIndex = SelraTor.Data.SelraTorDataType.BigInt;
        private string mConnectionStringImpulse = String.Empty;
        private object mDataTypeImpulse = SelraTor.Data.SelraTorDataType.BigInt;

        #region --> Properties

        /// <summary>
        /// Gets the images of the image collection.
        /// </summary>
        [XmlIgnore]
        [Category("Appearance")]
        [Editor(typeof(DescriptiveCollectionEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ImageCollection Images
        {
            get { return mImages; }
        }


        /// <summary>
        /// Gets the web images of the image collection.
        /// </summary>
        [Serialization(SerializationMode.Default)]
        [Category("Appearance")]
        [DefaultValue(null)]
        [Description("Gets the web images of the image collection.")]
        [Browsable(false)]
        public Image WebImages
        {
            get
            {
                // An empty collection yields null rather than a zero-width bitmap, which Bitmap
                // would reject.
                if (mImages.Count == 0) return null;
                // Renders every image into one new horizontal strip on each read, one ItemWidth
                // slot per entry. For example, if ItemWidth were 24 and there were 3 images, the
                // strip would be 72 wide, with image i drawn at x = 24 * i. The getter keeps no
                // reference to the bitmap, so the caller owns it.
                var img = new Bitmap(
                    NotificationBar.ItemWidth*mImages.Count,
                    NotificationBar.ItemHeight,
                    System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

                int i = 0;
                using (Graphics g = Graphics.FromImage(img))
                {
                    foreach (var item in mImages)
                    {
                        if (item != null && item.Image != null)
                        {
                            // The last argument is false only for the first slot.
                            NotificationBar.DrawIndexImage(g, item.Image, new Point(NotificationBar.ItemWidth*i, 0),
                                UseActiveSkinColor, i > 0);
                        }

                        // The index advances even for null entries, so a missing image leaves a
                        // blank slot and later images keep their positions.
                        i++;
                    }
                }
                return img;
            }
        }
        
        /// <summary>
        /// Get or sets mode of using active color.
        /// </summary>
        [Category("Override Skin")]
        [Description("Get or sets mode of using active color.")]
        [DefaultValue(typeof(bool), "True")]
        [ControlUserMode(ControlUserModes.Create)]
        public bool UseActiveSkinColor
        {
            get { return bUseActiveSkinColor; }
            set
            {
                // Returns early on an unchanged value, so assigning the same value again has no
                // effect.
                if (bUseActiveSkinColor == value) return;
                bUseActiveSkinColor = value;
            }
        }

        /// <summary>
        /// Get or sets the screen destination.
        /// </summary>
        [Category("Destination Screen")]
        [Description("Get or sets the screen destination.")]
        [Editor(typeof(DestinationScreenEditor), typeof(UITypeEditor))]
        public string DestinationScreen
        {
            get { return mDestinationScreen; }
            set
            {
                // Non-empty values are always trimmed and stored. Null or empty is stored only
                // when it differs ordinally from the current value.
                if (!String.IsNullOrEmpty(value))
                    value = value.Trim();
                else
                {
                    if (String.Compare(mDestinationScreen, value, StringComparison.Ordinal) == 0) return;
                }
                mDestinationScreen = value;
            }
        }

        /// <summary>
        /// Get or sets the name of counter connection string.
        /// </summary>
        [Browsable(false)]
        [Category("Data")]
        [Description("Get or sets the name of counter connection string.")]
        public string ConnectionStringCounter
        {
            get { return mConnectionStringCounter; }
            set
            {
                // Ordinal comparison, so names differing only in case count as different and are
                // stored.
                if (String.Compare(mConnectionStringCounter, value, StringComparison.Ordinal) == 0) return;
                mConnectionStringCounter = value;
            }
        }

        /// <summary>
        /// Get or sets the connection id of counter.
        /// </summary>
        [Category("Data")]
        [Browsable(false)]
        [Description("Get or sets the connection id of counter.")]
        public int ConnectionIDCounter
        {
            get { return mConnectionIDCounter; }
            // Stored without checks. Zero is the value ClearConnections assigns.
            set { mConnectionIDCounter = value; }   
        }

        /// <summary>
        /// Get or sets the data type of counter.
        /// </summary>
        [Description("Get or sets the data type of counter.")]
        [Category("Data")]
        [Browsable(false)]
        public object DataTypeCounter
        {
            get { return mDataTypeCounter; }
            set { mDataTypeCounter = value; }
        }

        /// <summary>
        /// Get or sets the name of image index connection string.
        /// </summary>
        [Category("Data")]
        [Browsable(false)]
        [Description("Get or sets the name of image index connection string.")]
        public string ConnectionStringImageIndex
        {
            get { return mConnectionStringImageIndex; }
            set
            {
                // Same ordinal rule as the counter name. An equal value leaves the field
                // untouched.
                if (String.Compare(mConnectionStringImageIndex, value, StringComparison.Ordinal) != 0)
                    mConnectionStringImageIndex = value;
            }
        }

        /// <summary>
        /// Get or sets the connection id of image index.
        /// </summary>
        [Category("Data")]
        [Browsable(false)]
        [Description("Get or sets the connection id of image index.")]
        public int ConnectionIDImageIndex
        {
            get { return mConnectionIDImageIndex; }
            set { mConnectionIDImageIndex = value; }
        }

        /// <summary>
        /// Get or sets the data type of image index.
        /// </summary>
        [Description("Get or sets the data type of image index.")]
        [Category("Data")]
        [Browsable(false)]
        public object DataTypeImageIndex
        {
            get { return mDataTypeImageIndex; }
            set { mDataTypeImageIndex = value; }
        }

        /// <summary>
        /// Get or sets the name of impulse connection string.
        /// </summary>
        [Category("Data")]
        [Browsable(false)]
        [Description("Get or sets the name of impulse connection string.")]
        public string ConnectionStringImpulse
        {
            get { return mConnectionStringImpulse; }
            set
            {
                // Same ordinal rule as the other connection names.
                if (String.Compare(mConnectionStringImpulse, value, StringComparison.Ordinal) == 0) return;
                mConnectionStringImpulse = value;
            }
        }

        /// <summary>
        /// Get or sets the connection id of impulse.
        /// </summary>
        [Description("Get or sets the connection id of impulse.")]
        [Category("Data")]
        [Browsable(false)]
        public int ConnectionIDImpulse
        {
            get { return mConnectionIDImpulse; }
            set { mConnectionIDImpulse = value; }
        }

        /// <summary>
        /// Get or sets the data type of impulse.
        /// </summary>
        [Category("Data")]
        [Browsable(false)]
        [Description("Get or sets the data type of impulse.")]
        public object DataTypeImpulse
        {
            get { return mDataTypeImpulse; }
            set { mDataTypeImpulse = value; }
        }

        /// <summary>
        /// Get or sets the visibility of counter for zero value.
        /// </summary>
        [Description("Get or sets the visibility of counter for zero value.")]
        [DefaultValue(typeof(bool), "false")]
        [Category("Appearance")]
        public bool ShowZeroOfCounter
        {
            get { return bShowZeroOfCounter; }
            set
            {
                bShowZeroOfCounter = value;
            }
        }

        /// <summary>
        /// Get or sets the selected style.
        /// </summary>
        [Browsable(false)]
        [Description("Get or sets the selected style.")]
        public bool Selected
        {
            get { return mSelected; }
            set
            {
                mSelected = value;
            }
        }

        /// <summary>
        /// Get or sets the counter.
        /// </summary>
        [Browsable(false)]
        [Description("Get or sets the counter.")]
        public int Counter
        {
            get { return mCounter; }
            set
            {
                mCounter = value;
            }
        }

        /// <summary>
        /// Get or sets the active image index.
        /// </summary>
        [Browsable(false)]
        [Description("Get or sets the active image index.")]
        public int ActiveImageIndex
        {
            get { return mActiveImageIndex; }
            set
            {
                mActiveImageIndex = value;
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="NotificationBarItem"/> class.
        /// </summary>
        public NotificationBarItem()
        {
        }

        public override string ToString()
        {
            // Whitespace-only destinations fall back to the type name, so the editor never shows a
            // blank entry.
            return !String.IsNullOrWhiteSpace(mDestinationScreen) ? mDestinationScreen : GetType().Name;
        }

        /// <summary>
        /// Clears the images of the component.
        /// </summary>
        public void Clear()
        {
            // Runtime state (counter, active image, selection) is reset along with the
            // zero-display flag.
            mCounter = 0;
            mActiveImageIndex = 0;
            bShowZeroOfCounter = false;
            mSelected = false;
            mDestinationScreen = String.Empty;
            // Each bitmap is disposed and detached before mImages.Clear() drops the entries, so
            // the image resources are released here rather than left for finalization. Null
            // entries and entries without an image are skipped.
            if (Images.Count > 0)
                for (int i = 0; i < Images.Count; i++)
                {
                    if (Images[i] == null || Images[i].Image == null) continue;
                    Images[i].Image.Dispose();
                    Images[i].Image = null;
                }
            mImages.Clear();
            // Connections are reset last. After Clear the item matches a newly constructed one,
            // except that UseActiveSkinColor keeps its value.
            ClearConnections();
        }

        /// <summary>
        /// Resets all three bindings (counter, image index, impulse) to the same defaults as the
        /// field initializers. Names become empty, IDs become 0 and data types become BigInt.
        /// Appearance, images and destination stay untouched.
        /// </summary>
        public void ClearConnections()
        {
            mConnectionStringCounter = string.Empty;
            mConnectionIDCounter = 0;
            mDataTypeCounter = SelraTor.Data.SelraTorDataType.BigInt;
            mConnectionStringImageIndex = string.Empty;
            mConnectionIDImageIndex = 0;
            mDataTypeImageIndex = SelraTor.Data.SelraTorDataType.BigInt;
            mConnectionStringImpulse = string.Empty;
            mConnectionIDImpulse = 0;
            mDataTypeImpulse = SelraTor.Data.SelraTorDataType.BigInt;
        }
    }

    /// <summary>
    /// Represents a collection of <see cref="T:NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections.NotificationBarItem"/> objects.
    /// </summary>
    [Serializable]
    public class NotificationBarItemCollection : ObservableCollection<NotificationBarItem>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NotificationBarItemCollection"/> class.
        /// </summary>
        public NotificationBarItemCollection()
        {
        }

        /// <summary>
        /// Clears all connections.
        /// </summary>
        public void ClearConnections()
        {
            // Guards against a null inner list before iterating.
            if (this.Items == null) 
                return;
            foreach (var item in this.Items)
            {
                // The collection accepts null entries, so they are skipped rather than
                // dereferenced.
                if (item == null) 
                    continue;
                item.ClearConnections();
            }
        }
    }
}
