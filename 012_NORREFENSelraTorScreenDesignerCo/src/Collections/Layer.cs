using System.Drawing;
using System.Drawing.Design;
using System;
using System.Reflection;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.Collections.Generic;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections
{
    /// <summary>
    /// Represents a value layer with its images and skin color settings.
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(LayerTypeConverter))]
    [DesignTimeVisible(true)]
    public class Layer : IDeserializationCallback
    {
        int mValue;
        Image mImageOn;
        Image mImageOff;
        Image mImageBackground;

        /// <summary>
        /// Serialized along with the other fields and read back in OnDeserialization to decide
        /// whether the skin flags get reset.
        /// </summary>
        private bool skinParameterUpdated = true;
        private Color? cOverrideActiveSkinColor;
        private Color? cOverrideInactiveSkinColor;

        /// <summary>
        /// Value of Range.
        /// </summary>
        [Category("Data")]
        public int Value
        {
            get { return mValue; }
            set { mValue = value; }
        }

        /// <summary>
        /// Image for activated state.
        /// </summary>
        [Category("Data")]
        [DefaultValue(null)]
        public Image ImageOn
        {
            get { return mImageOn; }
            set { mImageOn = value; }
        }

        /// <summary>
        /// Image for deactivated state.
        /// </summary>
        [Category("Data")]
        [DefaultValue(null)]
        public Image ImageOff
        {
            get { return mImageOff; }
            set { mImageOff = value; }
        }

        /// <summary>
        /// Image for background state.
        /// </summary>
        [Category("Data")]
        [DefaultValue(null)]
        public Image ImageBackground
        {
            get { return mImageBackground; }
            set { mImageBackground = value; }
        }

        /// <summary>
        /// The initializer gives true for new instances. Deserialization does not run initializers,
        /// so OnDeserialization handles the value there.
        /// </summary>
        private bool bUseActiveSkinColor = true;
        [ControlUserModeAttribute(ControlUserModes.ControlDeveloper)]
        [DefaultValue(typeof(bool), "True")]
        [Description("Get or sets mode of using active color.")]
        [Category("Override Skin")]
        public bool UseActiveSkinColor
        {
            get
            {
                return bUseActiveSkinColor;
            }
            set
            {
                // The equality check causes no side effects here. The setter only assigns the
                // value.
                if (bUseActiveSkinColor != value)
                {
                    bUseActiveSkinColor = value;
                }
            }
        }
        [ControlUserModeAttribute(ControlUserModes.ControlDeveloper)]
        [DefaultValue(typeof(Color?), "null")]
        [Description("Get or sets the active color.")]
        [Category("Override Skin")]
        public Color? OverrideActiveSkinColor
		{
		    get
		    {
                return cOverrideActiveSkinColor;
		    }
            set
            {
                // A lifted comparison on Color?: null compared with null counts as equal, and null
                // compared with a colour counts as different.
                if (cOverrideActiveSkinColor != value)
                {
                    cOverrideActiveSkinColor = value;
                }
            }
        }

        private bool bUseInactiveSkinColor = true;
        [ControlUserModeAttribute(ControlUserModes.ControlDeveloper)]
        [DefaultValue(typeof(bool), "True")]
        [Description("Get or sets mode of using inactive color.")]
        [Category("Override Skin")]
        public bool UseInactiveSkinColor
        {
            get
            {
                return bUseInactiveSkinColor;
            }
            set
            {
                if (bUseInactiveSkinColor != value)
                {
                    bUseInactiveSkinColor = value;
                }
            }
        }
        [ControlUserModeAttribute(ControlUserModes.ControlDeveloper)]
        [DefaultValue(typeof(Color?), "null")]
        [Description("Get or sets the active color.")]
        [Category("Override Skin")]
        public Color? OverrideInactiveSkinColor
        {
            get
            {
                return cOverrideInactiveSkinColor;
            }
            set
            {
                if (cOverrideInactiveSkinColor != value)
                {
                    cOverrideInactiveSkinColor = value;
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections.Layer"/> class.
        /// </summary>
        public Layer() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections.Layer"/> class.
        /// </summary>
        /// <param name="value">Value.</param>
        public Layer(int value) { this.mValue = value; }
        /// <summary>
        /// Initializes a new instance of the <see cref="NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections.Layer"/> class.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="on">On.</param>
        /// <param name="off">Off.</param>
        /// <param name="useSkinColor">If set to <c>true</c> use skin color.</param>
        public Layer(int value, Image on, Image off, bool useSkinColor) : this(value)
        {
            // One flag drives both the active and inactive settings. ImageBackground stays null
            // unless a longer overload sets it.
            this.bUseActiveSkinColor = useSkinColor;
            this.bUseInactiveSkinColor = useSkinColor;
            this.mImageOn = on;
            this.mImageOff = off;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections.Layer"/> class.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="on">On.</param>
        /// <param name="off">Off.</param>
        /// <param name="background">Background.</param>
        public Layer(int value, Image on, Image off, Image background) : this(value, on, off, false)
        {
            this.mImageBackground = background;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections.Layer"/> class.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <param name="on">On.</param>
        /// <param name="off">Off.</param>
        /// <param name="background">Background.</param>
        /// <param name="useSkinColor">If set to <c>true</c> use skin color.</param>
        public Layer(int value, Image on, Image off, Image background, bool useSkinColor) : this(value, on, off, useSkinColor)
        {
            this.mImageBackground = background;
        }
        /// <summary>
        /// Creates a <see cref="T:System.String"/> that represents the current <see cref="T:NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections.Layer"/>.
        /// </summary>
        /// <returns>A <see cref="T:System.String"/> that represents the current <see cref="T:NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections.Layer"/>.</returns>
        public override string ToString()
        {
            // Only the type name and Value appear, for example "[Layer: Value=5]".
            return string.Format("[{0}: Value={1}]", GetType().Name, mValue);
        }

        void IDeserializationCallback.OnDeserialization(object sender)
        {
            // When the deserialized flag is false, both Use*SkinColor flags are forced back to
            // true, discarding whatever values came from the stream. The flag is then set, so it
            // is serialized as true and later round trips keep the stored flags.
            if (!skinParameterUpdated)
            {
                skinParameterUpdated = true;
                bUseActiveSkinColor = true;
                bUseInactiveSkinColor = true;
            }
        }
    }
    /// <summary>
    /// Layer collection.
    /// </summary>
    [Serializable()]
    public class LayerCollection : ObservableCollection<Layer>
    {
        /// <summary>
        /// Adds the range.
        /// </summary>
        /// <param name="layers">Layers.</param>
        public void AddRange(IEnumerable<Layer> layers)
        {
            // The null check runs before anything is added. Null elements inside layers are added
            // as they are, and Sort would then throw on them.
            if (layers == null)
                throw new ArgumentNullException("layers");

            // call to base so we do not fire events with each addition
            foreach (Layer layer in layers)
                base.Items.Add(layer);

            // fire events now that we have all the items in the list
            OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
        }
        /// <summary>
        /// Performe simple exchange sort of Layers to ensure Layer final order. 
        /// </summary>
        public void Sort()
        {
            // declarations
            bool bSkin;
            bool bInactiveSkin;
            Color? thisColor;

            //end of declarations
            // sort
            int i, j;
            // The outer pass fixes slot j and the inner scan swaps any slot holding a larger value
            // into it, which ends in ascending order. For example, 3,1,2 becomes 1,3,2 at j=1 and
            // then 1,2,3 at j=2. Equal values never swap. The work is quadratic in Count.
            for (j = 0; j < this.Count; j++)
            {
                for (i = 0; i < this.Count; i++)
                {
                    // Swapping moves the contents of the two Layer objects rather than the objects
                    // themselves, so each instance stays at its index and any outside reference to
                    // it now sees different data. No CollectionChanged event is raised. Any
                    // property added to Layer must also be swapped here, or it stays attached to
                    // the wrong value.
                    if (this[i].Value > this[j].Value)
                    {
                        bSkin = this[i].UseActiveSkinColor;
                        bInactiveSkin = this[i].UseInactiveSkinColor;
                        thisColor = this[i].OverrideActiveSkinColor;
                        int iv = this[i].Value;
                        this[i].Value = this[j].Value;
                        this[j].Value = iv;
                        this[i].UseActiveSkinColor = this[j].UseActiveSkinColor;
                        this[i].UseInactiveSkinColor = this[j].UseInactiveSkinColor;
                        this[i].OverrideActiveSkinColor = this[j].OverrideActiveSkinColor;
                        this[j].UseActiveSkinColor = bSkin;
                        this[j].UseInactiveSkinColor = bInactiveSkin;
                        this[j].OverrideActiveSkinColor = thisColor;
                        Color? thisInactiveColor = this[i].OverrideInactiveSkinColor;
                        this[i].OverrideInactiveSkinColor = this[j].OverrideInactiveSkinColor;
                        this[j].OverrideInactiveSkinColor = thisInactiveColor;
                        Image imageOn = this[i].ImageOn;
                        Image imageOff = this[i].ImageOff;
                        Image imageBackground = this[i].ImageBackground;
                        this[i].ImageOn = this[j].ImageOn;
                        this[i].ImageOff = this[j].ImageOff;
                        this[i].ImageBackground = this[j].ImageBackground;
                        this[j].ImageOn = imageOn;
                        this[j].ImageOff = imageOff;
                        this[j].ImageBackground = imageBackground;
                    }
                }
            }
            return;
        }
        /// <summary>
        /// Gets the sorted list.
        /// </summary>
        /// <returns>The sorted list.</returns>
        public LayerCollection GetSortedList()
        {
            // declarations
            Layer thisLayer;
            // The copy takes only Value and the four skin settings, so its layers have null
            // ImageOn, ImageOff and ImageBackground. Null entries are dropped. Sorting the copy
            // leaves this collection and its layers unchanged.
            LayerCollection thisColl = new LayerCollection();
            // end of declarations

            // create a clone
            foreach (Layer l in this)
            {
                if (l != null)
                {
                    // create layer
                    thisLayer = new Layer(l.Value);
                    // set colors
                    thisLayer.OverrideActiveSkinColor = l.OverrideActiveSkinColor;
                    thisLayer.UseActiveSkinColor = l.UseActiveSkinColor;
                    thisLayer.UseInactiveSkinColor = l.UseInactiveSkinColor;
                    thisLayer.OverrideInactiveSkinColor = l.OverrideInactiveSkinColor;
                    // add into list
                    thisColl.Add(thisLayer);
                }
            }
            // simple sort - limited number of items will not cause any heavy performance overhangs
            thisColl.Sort();
            // return result
            return thisColl;
        }
    }
    /// <summary>
    /// Layer type converter.
    /// </summary>
    public class LayerTypeConverter : TypeConverter
    {
        /// <summary>
        /// Returns whether this converter can convert the object to the specified type, using the specified context.
        /// </summary>
        /// <returns><c>true</c> if this instance can convert to the specified type context; otherwise, <c>false</c>.</returns>
        /// <param name="context">Context.</param>
        /// <param name="destinationType">Destination type.</param>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
                return true;
            // Always call base, even if you can't convert.
            return base.CanConvertTo(context, destinationType);
        }
        /// <summary>
        /// Converts the given value object to the specified type, using the specified context and culture information.
        /// </summary>
        /// <returns>The converted value.</returns>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
        /// <param name="culture">An <see cref="T:System.Globalization.CultureInfo"/>. If null is passed, the current culture is assumed.</param>
        /// <param name="value">The <see cref="T:System.Object"/> to convert.</param>
        /// <param name="destinationType">The <see cref="T:System.Type"/> to convert the <paramref name="value"/> parameter to.</param>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) &&
                value is Layer)
            {
                // Only the parameterless constructor is used; if it were removed, ci would be null
                // and the base converter would handle the request instead.
                ConstructorInfo ci = typeof(Layer).GetConstructor(new Type[] {});
                // InstanceDescriptor with isComplete false makes the designer emit a call to the
                // parameterless constructor and then assign each property that differs from its
                // DefaultValue, so Value, images and skin settings are still restored.
                bool isConstructor = (ci != null);

                if (isConstructor)
                    return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, null, false);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
