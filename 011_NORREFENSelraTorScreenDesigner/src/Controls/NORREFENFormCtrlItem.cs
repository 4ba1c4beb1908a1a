namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    /// <summary>
    /// NORREFEN FORM CONTROL ITEM.
    /// </summary>
    [Serializable]
    public partial class NORREFENFormCtrlItem
    {
        /// <summary>
        ///  Clipping Rectangle.
        /// </summary>
        const string IdentifierClippingRectangle = "ClippingRectangle";

        /// <summary>
        ///  NORREFEN Form Name.
        /// </summary>
        const string IdentifierNORREFENForm = "NORREFENForm";

        /// <summary>
        /// Left property.
        /// </summary>
        const string IdentifierLeft = "Left";

        /// <summary>
        /// Top property.
        /// </summary>
        const string IdentifierTop = "Top";

        /// <summary>
        /// Parent Identifier.
        /// </summary>
        const string IdentifierParent = "Parent";

        /// <summary>
        /// Parent name.
        /// </summary>
        private readonly string parentName;

        /// <summary>
        /// Control Name.
        /// </summary>
        private readonly string ctrlName;

        /// <summary>
        /// Assembly Name.
        /// </summary>
        private readonly string assemblyQualifiedName;

        /// <summary>
        /// Gets the control FULL PARENT Name.
        /// </summary>
        public string FullParentName
        {
            get
            {
                return this.parentName;
            }
        }

        /// <summary>
        /// Gets the Control Name.
        /// </summary>
        public string CtrlName
        {
            get
            {
                return this.ctrlName;
            }
        }

        /// <summary>
        /// Gets the Assembly Qualified Control Name.
        /// </summary>
        public string AssemblyQualifiedName
        {
            get
            {
                return this.assemblyQualifiedName;
            }
        }

        /// <summary>
        /// Gets the Serialized Property List.
        /// </summary>
        public Hashtable PropertyList
        {
            get
            {
                return this.propertyList;
            }
        }

        /// <summary>
        /// Save the serialized properties here.
        /// </summary>
        private readonly Hashtable propertyList = new Hashtable();

        /// <summary>
        /// Initializes a new instance of the <see cref="NORREFENFormCtrlItem"/> class.
        /// Create an NORREFEN Form Control Item.
        /// </summary>
        /// <param name="control">
        /// Control Item.
        /// </param>
        /// <param name="isXmlExport">
        /// Is XML Export flag.
        /// </param>
        /// <exception cref="ArgumentException">Throws Argument Exception.</exception>
        public NORREFENFormCtrlItem(Control control, bool isXmlExport = false)
        {
            if (control == null)
            {
                // ReSharper disable once LocalizableElement
                throw new ArgumentException(StrDefaultErrorMessage);
            }

            // Only the short type name is kept here; the assembly-qualified name below is what
            // identifies the type when the layout is restored.
            this.ctrlName = control.GetType().Name;
            this.assemblyQualifiedName = control.GetType().AssemblyQualifiedName;

            // Get Parent/Owner name so we could reconstruct the relationship
            // between NORREFENFormCtrls and Control later on.
            this.parentName = GetControlParentName(control);

            // Add clipping rectangle for NORREFENForm XML Export.
            if (isXmlExport)
            {
                // This runs before the property loop so that the Contains check below skips any
                // real property of the same name. The clipping value therefore always wins.
                AddClippingRectangle(control, this.propertyList);
            }

            // Serialize all other properties here.
            foreach (PropertyDescriptor oProp in TypeDescriptor.GetProperties(control))
            {
                // Do not add property if the list already contains it.
                if (this.propertyList.Contains(oProp.Name) || NORREFENFormCtrls.PropertiesToIgnore.Contains(oProp.Name))
                {
                    continue;
                }

                // On XML export, skip properties marked to be ignored by the XML serializer.
                if (isXmlExport)
                {
                    // Any XmlIgnoreAttribute excludes the property, whatever its settings.
                    XmlIgnoreAttribute[] nonXmlSerializableAttribs = oProp.Attributes
                        .OfType<XmlIgnoreAttribute>()
                        .ToArray();

                    if (nonXmlSerializableAttribs.Any())
                    {
                        continue;
                    }
                }
                // Otherwise skip properties whose serialization mode is Ignore.
                else
                {
                    SerializationAttribute[] nonXmlSerializableAttribs = oProp.Attributes
                        .OfType<SerializationAttribute>()
                        .ToArray();

                    if (nonXmlSerializableAttribs.Any())
                    {
                        // Only the first SerializationAttribute is consulted. Any further ones on
                        // the same property are not looked at.
                        SerializationAttribute oSerialAttribs = nonXmlSerializableAttribs.First();
                        if (oSerialAttribs.SerializationMode == SerializationMode.Ignore)
                        {
                            continue;
                        }
                    }
                }

                // Any failure below, such as a throwing getter, a null array or a null first
                // element, skips just this property. The rest of the control is still captured.
                try
                {
                    // One of our Serializable properties.
                    object oSerializableValue = oProp.GetValue(control);

                    // Check for Serializable objects
                    if (oProp.PropertyType.IsArray)
                    {
                        // In case it is an array we will check if there are actually items
                        // to be serialized.
                        Array arrSerializableProperty = oSerializableValue as Array;
                        // Only the first element's runtime type is tested, so the later elements
                        // are assumed to match it. An empty array is never stored.
                        if (arrSerializableProperty.Length > 0 && arrSerializableProperty.GetValue(0).GetType().IsSerializable)
                        {
                            this.propertyList.Add(oProp.Name, arrSerializableProperty);
                        }
                    }
                    else if (oSerializableValue is CollectionBase colSerializableProperty)
                    {
                        // In case it is a CollectionBase object (e.g. ColumnHeadersCollection)
                        // we will check again if there are actually items to be serialized.
                        if (colSerializableProperty.Count > 0 && colSerializableProperty.GetType().IsSerializable)
                        {
                            this.propertyList.Add(oProp.Name, colSerializableProperty);
                        }
                    }
                    // If it's a simple type it's OK too.
                    else
                    {
                        if (oProp.PropertyType.IsSerializable)
                        {
                            // Check for default values too! Only changed values shall persist!
                            if (!isXmlExport)
                            {
                                // Check for default values... do not add defaults.
                                DefaultValueAttribute defValAttribute = GetDefaultValueAttribute(oProp);
                                // A property with no DefaultValueAttribute, or one whose default
                                // is null, is always stored.
                                if (defValAttribute != null && defValAttribute.Value != null && defValAttribute.Value.Equals(oSerializableValue))
                                {
                                    continue;
                                }
                            }

                            // NORREFEN Forms on XML export keep Left and Top at 0.
                            if (isXmlExport
                                && control.GetType().Name.IndexOf(IdentifierNORREFENForm, StringComparison.OrdinalIgnoreCase) > -1)
                            {
                                if (string.Compare(oProp.Name, IdentifierLeft, StringComparison.Ordinal) == 0)
                                {
                                    // The value is stored as a boxed int 0, regardless of the
                                    // property's declared type.
                                    this.propertyList.Add(oProp.Name, 0);
                                    continue;
                                }

                                if (string.Compare(oProp.Name, IdentifierTop, StringComparison.Ordinal) == 0)
                                {
                                    this.propertyList.Add(oProp.Name, 0);
                                    continue;
                                }
                                this.propertyList.Add(oProp.Name, oSerializableValue);
                            }
                            else
                            {
                                this.propertyList.Add(oProp.Name, oSerializableValue);
                            }
                        }
                        else
                        {
                            // Parent is not serializable, so it is stored by name: the site name
                            // when the parent is sited, otherwise its Name. Nothing is stored when
                            // the parent is missing or both names are blank.
                            if (string.Compare(oProp.Name, IdentifierParent, StringComparison.Ordinal) == 0)
                            {
                                Control parent = control.Parent;
                                if (parent != null)
                                {
                                    if (parent.Site != null)
                                    {
                                        this.propertyList.Add(oProp.Name, parent.Site.Name);
                                    }
                                    else if (!string.IsNullOrWhiteSpace(parent.Name))
                                    {
                                        this.propertyList.Add(oProp.Name, parent.Name);
                                    }
                                }
                            }
                        }
                    }
                }
                // ReSharper disable once EmptyGeneralCatchClause
                catch
                {
                    // Ignore errors.
                }
            }
        }

        /// <summary>
        /// This ToString be used when serializing our NORREFENFormCtrlItem items.
        /// </summary>
        /// <returns>Serialized NORREFEN Form Control Item.</returns>
        public override string ToString()
        {
            string sReturn = string.Empty;

            if (this.propertyList != null && this.propertyList.Count > 0)
            {
                bool fContainsName = this.propertyList.ContainsKey(StrName);
                // ReSharper disable once InvertIf
                if (fContainsName)
                {
                    // The result has the form AssemblyQualifiedName followed by "_Name=value".
                    // Without a Name entry it is the bare assembly-qualified name.
                    sReturn = $"_Name={this.propertyList[StrName]}";
                }
            }

            return this.assemblyQualifiedName + sReturn;
        }

        /// <summary>
        /// Get the Serialized Control Name.
        /// </summary>
        /// <returns>
        /// Returns the serialized control name.
        /// </returns>
        public string GetName()
        {
            // Returns an empty string when the list is empty or holds no Name entry.
            bool fConditionReturnEmpty = this.propertyList == null
                                         || this.propertyList.Count == 0;

            string strReturn = string.Empty;

            // ReSharper disable once InvertIf
            if (!fConditionReturnEmpty)
            {
                strReturn = string.Empty;

                bool fContainsName = this.propertyList.ContainsKey(StrName);
                // ReSharper disable once InvertIf
                if (fContainsName)
                {
                    strReturn = this.propertyList[StrName].ToString();
                }
            }

            return strReturn;
        }

        /// <summary>
        /// Gets the Parent Name.
        /// </summary>
        /// <returns>
        /// Returns the Immediate Parent Control Name.
        /// </returns>
        public string GetParentName()
        {
            string strReturn = string.Empty;

            // ReSharper disable once InvertIf
            if (!string.IsNullOrEmpty(this.parentName))
            {
                // Returns the second dot-separated segment of the stored chain. With fewer than
                // two segments the result is empty. A name containing a dot shifts the segments.
                string[] strArr = this.parentName.Split('.');
                // ReSharper disable once InvertIf
                if (strArr.Length >= 2)
                {
                    strReturn = strArr[1];
                }
            }

            return strReturn;
        }

        /// <summary>
        /// Gets the default value attribute.
        /// </summary>
        /// <param name="pd">Property Descriptor.</param>
        /// <returns>
        /// Default Value Attribute.
        /// </returns>
        private static DefaultValueAttribute GetDefaultValueAttribute(PropertyDescriptor pd)
        {
            DefaultValueAttribute defValAttribute = null;
            // Returns the first DefaultValueAttribute found, or null when there is none, because
            // the last as-cast then yields null.
            foreach (Attribute attBase in pd.Attributes)
            {
                defValAttribute = attBase as DefaultValueAttribute;
                if (defValAttribute != null)
                {
                    break;
                }
            }

            return defValAttribute;
        }

        /// <summary>
        /// Add the Clipping Rectangle for XML Export.
        /// </summary>
        /// <param name="control">Control.</param>
        /// <param name="propertyCol">Property Collection.</param>
        /// <exception cref="ArgumentException">Argument Exception.</exception>
        private static void AddClippingRectangle(Control control, Hashtable propertyCol)
        {
            if (control == null)
            {
                // ReSharper disable once LocalizableElement
                throw new ArgumentException(StrDefaultErrorMessageValueNotSet);
            }

            if (propertyCol == null)
            {
                // ReSharper disable once LocalizableElement
                throw new ArgumentException(StrDefaultErrorMessageValueNotSet);
            }

            bool fThisControlIsANormalControlAndNotAnNORREFENForm =
                (control.GetType().Name.IndexOf(IdentifierNORREFENForm,
                    StringComparison.OrdinalIgnoreCase) == -1);

            // NORREFEN Forms and controls without a parent are fully visible.
            if (control.Parent == null || !fThisControlIsANormalControlAndNotAnNORREFENForm)
            {
                propertyCol[IdentifierClippingRectangle] =
                    new Rectangle(0, 0, control.Width, control.Height);
                return;
            }

            int baseCoordX = control.Location.X;
            int baseCoordY = control.Location.Y;
            int controlWidth = control.Width;
            int controlHeight = control.Height;

            // The finally block stores the rectangle even if an exception occurs partway, so a
            // partially computed value is written before the exception leaves the constructor.
            try
            {
                // Negative positions are clamped to 0 so the rectangle starts at the parent's
                // visible edge.
                if (control.Left < 0)
                {
                    baseCoordX = 0;
                }

                if (control.Top < 0)
                {
                    baseCoordY = 0;
                }

                // Process Left part here.
                if (control.Left > control.Parent.Width || control.Left + control.Width < 0)
                {
                    controlWidth = 0; // Not visible
                }
                else if (control.Width + control.Left > control.Parent.Width && control.Left < control.Parent.Width)
                {
                    // Right-edge overflow is cut off. Example: with parent width 100, Left 80 and
                    // Width 50, the visible width is 50 - (50 + 80 - 100) = 20.
                    controlWidth = control.Width - (control.Width + control.Left - control.Parent.Width);
                }
                else if (control.Left > 0)
                {
                    controlWidth = control.Width;
                }
                else
                {
                    // Reached when Left is 0 or less. Example: Left -10 and Width 50 gives a
                    // visible width of 40, starting at x 0. When Left is 0, the full width is
                    // kept.
                    controlWidth = control.Left + control.Width;
                }

                // Process Top part here.
                if (control.Top > control.Parent.Height || control.Top + control.Height < 0)
                {
                    controlHeight = 0; // Not visible
                }
                else if (control.Height + control.Top > control.Parent.Height && control.Top < control.Parent.Height)
                {
                    // Example: with parent height 100, Top 90 and Height 30, the visible height is
                    // 30 - (30 + 90 - 100) = 10.
                    controlHeight = control.Height - (control.Height + control.Top - control.Parent.Height);
                }
                else if (control.Top > 0)
                {
                    controlHeight = control.Height;
                }
                else
                {
                    // Example: Top -5 and Height 20 gives a visible height of 15, starting at y 0.
                    controlHeight = control.Top + control.Height;
                }

                if (baseCoordX < 0)
                {
                    baseCoordX = 0;
                }

                // Final clamp: a control wider or taller than its parent is limited to the
                // parent's size.
                if (controlWidth > control.Parent.Width)
                {
                    controlWidth = control.Parent.Width;
                }

                if (baseCoordY < 0)
                {
                    baseCoordY = 0;
                }

                if (controlHeight > control.Parent.Height)
                {
                    controlHeight = control.Parent.Height;
                }
            }
            finally
            {
                // Set values inside the property collection.
                propertyCol[IdentifierClippingRectangle] =
                    new Rectangle(baseCoordX, baseCoordY, controlWidth, controlHeight);
            }
        }

        /// <summary>
        /// Gets the control parent name.
        /// </summary>
        /// <param name="ctrl">
        /// Control.
        /// </param>
        /// <returns>Parent.</returns>
        static string GetControlParentName(Control ctrl)
        {
            string sReturn = string.Empty;

            // ReSharper disable once InvertIf
            if (ctrl != null)
            {
                // An ancestor with a blank Name ends the recursion, and nothing above it is
                // included.
                bool theControlHasOwner = ctrl.Parent != null && !string.IsNullOrWhiteSpace(ctrl.Parent.Name);

                // ReSharper disable once InvertIf
                if (theControlHasOwner)
                {
                    sReturn = string.Format(
                        StrNameValuePair
                        , ctrl.Parent.Site == null ? ctrl.Parent.Name : ctrl.Parent.Site.Name
                        , GetControlParentName(ctrl.Parent));
                }
            }

            return sReturn;
        }
    }
}
