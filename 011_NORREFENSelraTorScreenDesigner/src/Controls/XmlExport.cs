 /*
  * Turns a designed screen into an XmlDocument. CreateXML writes screen-level attributes and two
  * rendered menu tile images onto a Screen root element, then walks every item of a
  * NORREFENFormCtrls graph and writes each kept, non-null property as a child element whose Type
  * attribute names the runtime type. Values go through WriteValueInto, which handles colors,
  * images, arrays, collections and nested control graphs (via WriteGraphItem), and otherwise falls
  * back to TypeConverter text. Images and single-instance graphs are gathered into static tables
  * during the walk and emitted after the Elements section; CreateXML's finally block clears those
  * tables, so they only live for one export. A reflected APPEARANCE section from DrawingSettings
  * closes the document, and progress is raised through the ProgressValue event while top-level
  * properties are written.
  */
 using System;
 using System.Collections;
 using System.Collections.Generic;
 using System.ComponentModel;
 using System.Drawing;
 using System.Drawing.Drawing2D;
 using System.Drawing.Imaging;
 using System.Globalization;
 using System.Linq;
 using System.Reflection;
 using System.Threading.Tasks;
 using System.Web;
 using System.Windows.Forms;
 using System.Xml;
 using System.Xml.Serialization;
 using NORREFEN.SelraTor.Controls.ResourceManager;
 using NORREFEN.SelraTor.Data;
 using DataConvert = NORREFEN.SelraTor.Data.Convert;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    public static class XmlExport
    {
        #region Members

        /// <summary>
        /// Attribute names written on the Screen root element by AddScreenAttributes.
        /// </summary>
        private const string ScreenId = @"ScreenID";

        private const string ScreenCaption = @"Caption";

        private const string ImageKey = "Image";

        private const string ResizedImageKey = "ImageInactive";

        private const string MenuKey = "ShowInMenu";

        private const string DeviceKey = "DeviceClass";

        private const string CreatedByKey = "CreatedBy";

        private const string WidthKey = "Width";

        private const string HeightKey = "Height";

        private const string ControlImageIDKey = "ControlImageID";

        private const string SingleInstanceControlKey = "SingleInstanceControl";

        private const string SingleInstanceControlIDKey = "SingleInstanceControlID";

        private const string SingleInstanceControlsElement = "SingleInstanceControls";

        private const string NamespaceKey = "Namespace";

        private const string IdAttributeKey = "ID";

        private const string TypeAttributeKey = "Type";

        /// <summary>
        /// Pixel size of both menu tile bitmaps produced by ResizeAndColorImage, whatever the size
        /// of the source image.
        /// </summary>
        private static readonly Size ImageSize = new Size(113, 101);

        /// <summary>
        /// Image table for the current export. The key is a 32-character string from
        /// GetConvenientKey and the value is Base64 image data. Identical images share one entry,
        /// and CreateXML writes every entry as a SingleInstanceControl child after the Elements
        /// section.
        /// </summary>
        private static readonly Dictionary<string, string> _singleInstanceControls = new Dictionary<string, string>(StringComparer.Ordinal);

        /// <summary>
        /// Maps the CtrlName of a single-instance graph's first item to the ID recorded the first
        /// time that name was seen, so repeated graphs are written once and referenced by that ID
        /// afterwards.
        /// </summary>
        private static readonly Dictionary<string, string> _singleInstanceControlIds = new Dictionary<string, string>(StringComparer.Ordinal);

        /// <summary>
        /// Created lazily by WriteGraphItem when the first single-instance graph appears; it stays
        /// null, and CreateXML does not append it, when the screen has none.
        /// </summary>
        private static XmlElement _singleInstanceControlsElement;

        /// <summary>
        /// Filled once in the static constructor. Control property keys and reflected
        /// collection-item property names found here are skipped during export.
        /// </summary>
        private static readonly List<string> _customizedPropertiesToIgnore;

        private static event EventHandler<int> _progressValueChanged;

        /// <summary>
        /// Reports export progress as an integer percentage; OnProgressValueChanged always passes
        /// null as sender, since the class is static.
        /// </summary>
        public static event EventHandler<int> ProgressValue
        {
            add { _progressValueChanged += value; }
            remove { _progressValueChanged -= value; }
        }

        private static void OnProgressValueChanged(int value)
        {
            _progressValueChanged?.Invoke(null, value);
        }

        /// <summary>
        /// Typed as IEnumerable, so the PropertiesToIgnore.Contains calls in this class go through
        /// Enumerable.Contains, a linear, case-sensitive scan of the list.
        /// </summary>
        public static IEnumerable<string> PropertiesToIgnore => _customizedPropertiesToIgnore;

        #endregion

        #region Static constructor

        /// <summary>
        /// Initializes the <see cref="XmlExport"/> class.
        /// </summary>
        static XmlExport()
        {
            // Starts from a copy of the NORREFENFormCtrls ignore list and adds five names, so
            // properties with these names are skipped when control property lists and collection
            // items are written. The APPEARANCE section does not consult this list.
            _customizedPropertiesToIgnore = new List<string>(NORREFENFormCtrls.PropertiesToIgnore){ "Color", "Font", "BitmapDir", "UploadDir", "XmlContainerType"};
        }

        #endregion

        #region ControlsCollection.

        /// <summary>
        /// Creates an <see cref="NORREFENFormCtrls"/> collection from a control.
        /// </summary>
        /// <param name="control">The control from which to create the collection.</param>
        /// <param name="singleInstanceControlID">The unique ID of the control.</param>
        /// <returns>The control collection.</returns>
        public static NORREFENFormCtrls CreateXMLControlsCollection(Control control, string singleInstanceControlID)
        {
            // A blank ID is rejected because WriteGraphItem writes this ID both as the
            // ControlImageID attribute and as the reference text left in place of a
            // single-instance graph.
            if (string.IsNullOrWhiteSpace(singleInstanceControlID))
            {
                throw new ArgumentException("SingleInstanceControlID cannot be empty.");
            }

            // The argument is typed Control, so this call binds to the single-control overload
            // rather than the params overload.
            var result = CreateXMLControlsCollection(control);
            result.SingleInstanceControlID = singleInstanceControlID;

            return result;
        }

        /// <summary>
        /// Creates an <see cref="NORREFENFormCtrls"/> collection from a control.
        /// </summary>
        /// <param name="control">The control from which to create the collection.</param>
        /// <returns>The control collection.</returns>
        public static NORREFENFormCtrls CreateXMLControlsCollection(Control control)
        {
            // A null control yields null instead of an exception; otherwise the list from
            // CreateControlsList is wrapped in a new collection.
            return control == null ? null : new NORREFENFormCtrls(NORREFENFormCtrls.CreateControlsList(control, false), true);
        }

        /// <summary>
        /// Creates an <see cref="NORREFENFormCtrls"/> collection from a bunch of controls.
        /// </summary>
        /// <param name="controls">The controls from where to start.</param>
        /// <returns>The collection of Controls</returns>
        public static NORREFENFormCtrls CreateXMLControlsCollection(params Control[] controls)
        {
            // A null or empty array yields null. A call with exactly one Control binds to the
            // single-control overload, because C# prefers a method applicable in normal form over
            // a params expansion, so that call does not get the design-mode flag set below.
            var result = controls == null || controls.Length == 0 ? null : new NORREFENFormCtrls(controls, true);

            if (result != null)
            {
                // The body only reads and writes the PropertyList of the item it is given.
                Parallel.ForEach(result.Items, item =>
                {
                    if (item?.PropertyList == null || item.PropertyList.Count == 0)
                    {
                        return;
                    }

                    // Only an existing bool value is overwritten. A non-bool value, including
                    // null, leaves the list unchanged, so the key is never added here.
                    var value = item.PropertyList["_IsInDesignMode"];
                    if (!(value is bool))
                    {
                        return;
                    }

                    item.PropertyList["_IsInDesignMode"] = true;
                });
            }

            return result;
        }

        #endregion
        #region XML Export

        /// <summary>
        /// Creates an XML document containing control informations.
        /// </summary>
        /// <param name="screenId">Id of the screen.</param>
        /// <param name="screenCaption">Caption of the screen.</param>
        /// <param name="screenImage">The image of the screen.</param>
        /// <param name="intendedDevices">Intended devices of the screen.</param>
        /// <param name="showInNavigation">Show in Navigation Bar or not.</param>
        /// <param name="graph">Control graph.</param>
        /// <param name="screenSize">Size of the screen</param>
        /// <returns>XML document containing control infos.</returns>
        public static XmlDocument CreateXML(string screenId, string screenCaption, Image screenImage, Devices intendedDevices, bool showInNavigation, NORREFENFormCtrls graph, Size screenSize)
        {
            try
            {
                // A null graph throws before anything is built; the finally block below still runs
                // and clears the static tables.
                if (graph == null)
                {
                    throw new ArgumentNullException("architecture");
                }

                XmlDocument resultDocument = new XmlDocument();

                // The declaration becomes the document's first child, which is why AddAttribute
                // can later find the Screen root as LastChild.
                resultDocument.AppendChild(resultDocument.CreateXmlDeclaration("1.0", "UTF-8", null));

                resultDocument.PreserveWhitespace = false;

                XmlElement screen = resultDocument.CreateElement(@"Screen");

                resultDocument.AppendChild(screen);

                // Elements is attached before anything else is appended to Screen, so it precedes
                // the image table, single-instance and APPEARANCE sections.
                XmlNode elements = resultDocument.CreateElement("Elements");

                screen.AppendChild(elements);

                AddScreenAttributes(resultDocument, screen, screenId, screenCaption, screenImage, intendedDevices, showInNavigation, screenSize);

                int sum = 0, current = 0;

                // The denominator counts every property of every top-level item, including ignored
                // and duplicate-name keys that never reach the progress call, and none of the
                // properties inside nested graphs, so the last report can stay below 100. Example:
                // 200 properties of which 150 reach the inner loop give a last report of 100 * 149
                // / 200 = 74. When the sum is 0 the inner loop never runs, so no division happens.
                sum = graph.Items.Sum(item => item.PropertyList.Count);

                //Iterate over all screen Elements
                foreach (var item in graph.Items)
                {
                    // Any failure while writing an item or its values, including one already
                    // wrapped by WriteGraphItem, is rethrown as a FormatException with the
                    // original as InnerException, and this stops the whole export.
                    try
                    {
                        // The control name becomes the element name, so a name that is not a valid
                        // XML name makes CreateElement throw, which surfaces as the
                        // FormatException below.
                        XmlElement element = resultDocument.CreateElement(item.CtrlName);
                        elements.AppendChild(element);

                        XmlAttribute attribute = resultDocument.CreateAttribute(@"Type");
                        attribute.InnerText = item.AssemblyQualifiedName;
                        element.Attributes.Append(attribute);

                        //Sort the property keys
                        ArrayList collectionKeys = new ArrayList(item.PropertyList.Keys);

                        // Sorting with the default comparer gives the same element order for the
                        // same set of property keys.
                        collectionKeys.Sort();

                        // Collects kept properties keyed by their string form. Because keys arrive
                        // in sorted order, the first key with a given ToString text wins and later
                        // ones with the same text are dropped.
                        Dictionary<string, object> items = new Dictionary<string, object>(StringComparer.Ordinal);
                        foreach (var mapEntryKey in collectionKeys)
                        {
                            {
                                var key = mapEntryKey.ToString();
                                if (PropertiesToIgnore.Contains(key))
                                {
                                    continue;
                                }

                                if (items.ContainsKey(key))
                                {
                                    continue;
                                }

                                items.Add(key, item.PropertyList[mapEntryKey]);
                            }
                        }

                        foreach (var mapEntry in items)
                        {
                            try
                            {
                                // Null values produce no element, but the finally block still
                                // counts them for progress.
                                if (mapEntry.Value == null)
                                {
                                    continue;
                                }

                                var entry = resultDocument.CreateElement(mapEntry.Key);
                                XmlAttribute type = resultDocument.CreateAttribute("Type");
                                // Records the runtime type's full name via Type.ToString, for
                                // example System.Int32; WriteValueInto replaces it for colors.
                                type.InnerText = mapEntry.Value.GetType().ToString();
                                entry.Attributes.Append(type);
                                element.AppendChild(entry);

                                WriteValueInto(resultDocument, entry, mapEntry.Value);
                            }
                            finally
                            {
                                // Post-increment makes the first report 0. The counter is shared
                                // by all items, so progress rises across the whole screen rather
                                // than per item.
                                OnProgressValueChanged(100 * (current++) / sum);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new FormatException("The screen contains ambiguous controls.", ex);
                    }
                }

                // Writes the image table gathered by WriteValueInto. Each entry becomes a
                // SingleInstanceControl element whose ID attribute is the key that property
                // elements reference and whose text is the Base64 image. The container is appended
                // even when the table is empty.
                XmlElement singleInstanceControlIds = resultDocument.CreateElement(SingleInstanceControlsElement);

                foreach (var s in _singleInstanceControls)
                {
                    var sInstanceCtrl = resultDocument.CreateElement(@"SingleInstanceControl");
                    var ident = resultDocument.CreateAttribute(@"ID");
                    ident.InnerText = s.Key;
                    sInstanceCtrl.Attributes.Append(ident);
                    sInstanceCtrl.InnerText = s.Value;
                    singleInstanceControlIds.AppendChild(sInstanceCtrl);
                }

                screen.AppendChild(singleInstanceControlIds);

                // Present only when WriteGraphItem met a single-instance graph. It uses the same
                // element name, SingleInstanceControls, so the root can then have two children
                // with that name.
                if (_singleInstanceControlsElement != null)
                {
                    screen.AppendChild(_singleInstanceControlsElement);
                }

                // Must run after Screen is appended, because AddAttribute attaches APPEARANCE to
                // the document's LastChild.
                AddAttribute(resultDocument);

                return resultDocument;
            }
            finally
            {
                // Clearing here, even on failure, keeps image keys and single-instance IDs from
                // one export out of the next, since all three are static.
                _singleInstanceControls.Clear();
                _singleInstanceControlIds.Clear();
                _singleInstanceControlsElement = null;
            }
        }

        private static void AddAttribute(XmlDocument resultDocument)
        {
            // Holds the APPEARANCE section. It is attached only after the check below finds public
            // static properties on DrawingSettings.
            XmlElement screen = resultDocument.CreateElement(@"APPEARANCE");

            PropertyInfo[] appearanceSettings = typeof(DrawingSettings).GetProperties(BindingFlags.Public | BindingFlags.Static);

            if (appearanceSettings == null || appearanceSettings.Length == 0)
            {
                return;
            }

            // Sorting by name at both levels gives the section a fixed element order from run to
            // run.
            appearanceSettings = appearanceSettings.OrderBy(info => info.Name).ToArray();

            // LastChild is the Screen root, because the XML declaration was appended before it and
            // CreateXML appends nothing else to the document.
            resultDocument.LastChild.AppendChild(screen);

            for (var i = 0; i < appearanceSettings.Length; i++)
            {
                var info = appearanceSettings[i];

                var group = resultDocument.CreateElement(info.Name);
                screen.AppendChild(group);

                // Each public property of the group's type becomes a child element with a Type
                // attribute.
                var groupProperties = info.PropertyType.GetProperties().OrderBy(property => property.Name).ToArray();

                // Looks the static property up again by name to read the group instance. If it is
                // not found, the element keeps its Type attribute but gets no value.
                var setting = typeof(DrawingSettings).GetProperty(info.Name);

                for (var j = 0; j < groupProperties.Length; j++)
                {
                    var property = groupProperties[j];

                    var variable = resultDocument.CreateElement(property.Name);

                    var type = resultDocument.CreateAttribute(@"Type");
                    type.InnerText = property.PropertyType.ToString();
                    variable.Attributes.Append(type);

                    group.AppendChild(variable);

                    if (setting == null)
                    {
                        continue;
                    }

                    // Reads the group object from the static property, then this member from it.
                    // The value goes through the same dispatcher as control properties, so colors,
                    // for example, become A,R,G,B text.
                    var value = property.GetValue(setting.GetValue(null));
                    WriteValueInto(resultDocument, variable, value);
                }
            }
        }
        /// <summary>
        /// Adds the screen attributes.
        /// </summary>
        /// <param name="resultDocument">The document.</param>
        /// <param name="screen">Screen XML element, which gets the listed data written.</param>
        /// <param name="screenId">The screen'sIdentifier.</param>
        /// <param name="screenCaption">The screen's caption.</param>
        /// <param name="screenImage">The screen's image.</param>
        /// <param name="intendedDevices">The screen'sIntended devices.</param>
        /// <param name="showInNavigation">Specifies whether to show in navigation.</param>
        /// <param name="screenSize">The size.</param>
        private static void AddScreenAttributes(XmlDocument resultDocument, XmlElement screen, string screenId, string screenCaption, Image screenImage, Devices intendedDevices, bool showInNavigation, Size screenSize)
        {
            //Add design XML attribute screenId
            XmlAttribute attribute = resultDocument.CreateAttribute(ScreenId);
            attribute.InnerText = screenId;
            screen.Attributes.Append(attribute);

            //Add design XML attribute screenCaption
            attribute = resultDocument.CreateAttribute(ScreenCaption);
            attribute.InnerText = screenCaption;
            screen.Attributes.Append(attribute);

            //Add showInMenu
            attribute = resultDocument.CreateAttribute(MenuKey);
            // bool.ToString yields True or False regardless of culture.
            attribute.InnerText = showInNavigation.ToString(CultureInfo.InvariantCulture);
            screen.Attributes.Append(attribute);

            //Add intended Devices
            List<int> intendedDevicesIDsKey = new List<int>();

            // Collects every positive Devices value that is set in intendedDevices. Values of 0 or
            // below are skipped because HasFlag with 0 is true for any input. Example: with
            // members worth 1 and 4 set, the attribute is 1,4. A member combining several bits is
            // also listed when all of its bits are set.
            foreach (Devices aDevice in Enum.GetValues(typeof(Devices)))
            {
                if ((int) aDevice <= 0)
                {
                    continue;
                }

                if (!intendedDevices.HasFlag(aDevice))
                {
                    continue;
                }

                intendedDevicesIDsKey.Add((int) aDevice);
            }

            attribute = resultDocument.CreateAttribute(DeviceKey);
            attribute.InnerText = String.Join(",", intendedDevicesIDsKey);
            screen.Attributes.Append(attribute);

            //The UniqueKey
            //YourComputerName + "/" + YourName
            attribute = resultDocument.CreateAttribute(CreatedByKey);
            attribute.InnerText = Environment.MachineName + " / " + Environment.UserName;
            screen.Attributes.Append(attribute);

            //Width
            attribute = resultDocument.CreateAttribute(WidthKey);
            // Invariant culture keeps the digits independent of the machine's regional settings.
            attribute.InnerText = screenSize.Width.ToString(CultureInfo.InvariantCulture);
            screen.Attributes.Append(attribute);

            //Height
            attribute = resultDocument.CreateAttribute(HeightKey);
            attribute.InnerText = screenSize.Height.ToString(CultureInfo.InvariantCulture);
            screen.Attributes.Append(attribute);

            //Add images
            using (Image shownImage = ResizeAndColorImage(screenImage, screenCaption, true))
            {
                attribute = resultDocument.CreateAttribute(ImageKey);
                attribute.InnerText = DataConvert.ImageToBase64(shownImage);
                screen.Attributes.Append(attribute);

                // ImageInactive is created here but is filled and appended only after the second
                // rendering, so it follows Image on the element.
                attribute = resultDocument.CreateAttribute(ResizedImageKey);
            }

            using (Image hiddenImage = ResizeAndColorImage(screenImage, screenCaption, false))
            {
                attribute.InnerText = DataConvert.ImageToBase64(hiddenImage);
            }

            screen.Attributes.Append(attribute);
        }
        #region Resize and Color Image
        
        /// <summary>
        /// Resizes and colors the image.
        /// </summary>
        /// <param name="input">The input image.</param>
        /// <param name="text">The text, which is drawn into the image.</param>
        /// <param name="active">if set to <c>true</c> [draw active state].</param>
        /// <returns>The image within the fixed bounds of the imagesize.</returns>
        private static Image ResizeAndColorImage(Image input, string text, bool active)
        {
            // Premultiplied 32-bit ARGB canvas of the fixed ImageSize. The caller owns the
            // returned bitmap and must dispose it, as AddScreenAttributes does with using blocks.
            Bitmap resultImage = new Bitmap(ImageSize.Width, ImageSize.Height, PixelFormat.Format32bppPArgb);

            //Draw the input image to target resultImage
            using (Graphics target = Graphics.FromImage(resultImage))
            {
                target.PixelOffsetMode = PixelOffsetMode.HighQuality;
                target.SmoothingMode = SmoothingMode.AntiAlias;
                // The draw call that follows takes its foreground and outline colors from the
                // active or inactive variants in DrawingSettings.MenuTile, chosen by the active
                // flag.
                target.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

                //Draw io image
                Drawing.DrawMenuTileElement(target, input, text,
                    DrawingSettings.MenuTile.Font,
                    active ? DrawingSettings.MenuTile.ForeColorActive : DrawingSettings.MenuTile.ForeColor,
                    active ? DrawingSettings.MenuTile.ForeColorOutlineActive : DrawingSettings.MenuTile.ForeColorOutline,
                    DrawingSettings.MenuTile.Active,
                    DrawingSettings.MenuTile.Inactive, DrawingSettings.MenuTile.InactiveOpacity, 0, 0, active, resultImage.Size, false, true);
            }
            return resultImage;
        }
        #endregion
        /// <summary>
        /// Get a unique key 
        /// </summary>
        /// <returns></returns>
        private static string GetConvenientKey()
        {
            // A GUID without hyphens gives a 32-character hex key, so each newly stored image gets
            // its own table key.
            return Guid.NewGuid().ToString().Replace("-", string.Empty);
        }


        /// <summary>Writes the object value into the element.</summary>
        /// <param name="doc">The document.</param>
        /// <param name="element">The element.</param>
        /// <param name="value">The value.</param>
        private static void WriteValueInto(XmlDocument doc, XmlElement element, object value)
        {
            // A nested control graph cannot become plain text, so it is handed to WriteGraphItem,
            // which writes child elements or a single-instance reference.
            NORREFENFormCtrls arch = value as NORREFENFormCtrls;
            //cannot convert this object directly
            //create subentries now

            if (arch != null)
            {
                WriteGraphItem(doc, element, arch);
                return;
            }

            switch (value)
            {
                case Color col:
                    // Colors are written as alpha, red, green and blue bytes; for example, opaque
                    // red gives 255,255,0,0.
                    string colorString = string.Format("{0},{1},{2},{3}", col.A, col.R, col.G, col.B);

                    XmlAttribute colorAttribute;
                    // The Type attribute set by the caller is replaced so the output names
                    // SerializableColor instead of System.Drawing.Color.
                    if ((colorAttribute = element.Attributes["Type"]) != null)
                    {
                        colorAttribute.Value = "NORREFEN.SelraTor.ScreenDesigner.SerializableColor";
                    }
                    element.InnerText = colorString;
                    return;
                case Image objImage:
                    // A fresh key is generated for every image but stored only when the Base64
                    // data is new. For example, two controls with the same picture both get the
                    // first control's key, and the table holds one entry.
                    var imageHashString = GetConvenientKey();
                    ImgStruct imgStruct = new ImgStruct();
                    //Store the image 
                    imgStruct.TheImg64Data = DataConvert.ImageToBase64(objImage);
                    //Add the image into the image table
                    //If not already added
                    if (!_singleInstanceControls.ContainsValue(imgStruct.TheImg64Data))
                    {
                        _singleInstanceControls[imageHashString] = imgStruct.TheImg64Data;
                    }
                    // Finds the key by value, which is linear in the number of stored images. The
                    // element text is this key, not the image data.
                    element.InnerText = (from item in _singleInstanceControls where item.Value == imgStruct.TheImg64Data select item.Key).First();
                    return;
                default:
                    // A null value leaves the element without content.
                    if (value == null)
                    {
                        return;
                    }
                    break;
            }

            // Non-array collections get one child per item via WriteUnknownInterface. Anything
            // else, including strings (which are not ICollection), is written as converter text.
            if (!(value is Array array))
            {
                if (value is ICollection collection)
                {
                    WriteUnknownInterface(doc, element, collection);
                    return;
                }

                WriteValueInto(element, value);
                return;
            }

            // Each array element becomes a child named after its encoded type name, with its own
            // Type attribute, and is written recursively, so arrays of arrays nest.
            foreach (var arrayValue in array)
            {
                // EncodeLocalName escapes characters not allowed in XML names; for example, the
                // generic type name List`1 becomes List_x0060_1.
                XmlElement currentElement = doc.CreateElement(XmlConvert.EncodeLocalName(arrayValue.GetType().Name));

                XmlAttribute type = doc.CreateAttribute("Type");
                type.InnerText = arrayValue.GetType().ToString();
                currentElement.Attributes.Append(type);
                element.AppendChild(currentElement);

                WriteValueInto(doc, currentElement, arrayValue);
            }
        }

        private static void WriteValueInto(XmlElement element, object value)
        {
            //Dont save null values
            if (value == null)
            {
                return;
            }

            // The TypeConverter gives culture-independent text; for example, a double 1.5 is
            // written as 1.5 even where the current culture uses a decimal comma.
            var description = TypeDescriptor.GetConverter(value.GetType());
            if (description != null)
            {
                var toInvariantString = description.ConvertToInvariantString(value);

                // An empty result is assigned through InnerXml, leaving the element with no
                // content. Other text goes through InnerText, which escapes characters such as <
                // and &.
                if (string.IsNullOrEmpty(toInvariantString))
                {
                    element.InnerXml = toInvariantString;
                    return;
                }

                element.InnerText = toInvariantString;
                return;
            }

            // Applies the same empty-versus-text rule to ToString output when no converter is
            // returned.
            var toString = value.ToString();
            if (string.IsNullOrEmpty(toString))
            {
                element.InnerXml = toString;
                return;
            }

            element.InnerText = toString;
        }

        private static XmlElement WriteUnknownInterface(XmlDocument doc, XmlElement element, ICollection col)
        {
            // A null or empty collection writes no children and returns null.
            if (col == null || col.Count == 0)
            {
                return null;
            }

            foreach (var item in col)
            {
                // Null items are skipped because the element name comes from the item's type.
                if (item == null)
                {
                    continue;
                }

                XmlElement currentValueElement = doc.CreateElement(XmlConvert.EncodeLocalName(item.GetType().Name));

                var stringValue = item as string;
                // Strings need the explicit check because string has public properties (Length and
                // the Chars indexer) and would otherwise go to the property walk below. Items
                // handled here are written whole, with the assembly-qualified type name in a
                // Namespace attribute.
                if (item.GetType().GetProperties().Length == 0 || stringValue != null)
                {
                    var namespaceAttribute = doc.CreateAttribute("Namespace");

                    namespaceAttribute.InnerText = item.GetType().AssemblyQualifiedName;

                    currentValueElement.Attributes.Append(namespaceAttribute);

                    if (stringValue != null)
                    {
                        // The string is HTML-encoded and then parsed as XML, so entities such as
                        // &nbsp; that are valid only in HTML would fail here.
                        currentValueElement.InnerXml = HttpUtility.HtmlEncode(stringValue);
                    }
                    else
                    {
                        // ToString output is parsed as XML markup here, so text with a bare < or &
                        // raises an XmlException, which CreateXML rethrows as a FormatException.
                        currentValueElement.InnerXml = item.ToString();
                    }

                    element.AppendChild(currentValueElement);

                    continue;
                }

                // Types with properties are written property by property in name order.
                // Unreadable, ignored, XmlIgnore-marked and null-valued properties are skipped.
                var values = item.GetType().GetProperties();

                var listOfValues = values.OrderBy(info => info.Name);

                foreach (var value in listOfValues)
                {
                    if (!value.CanRead || PropertiesToIgnore.Contains(value.Name))
                    {
                        continue;
                    }

                    bool isXmlIgnore = Attribute.IsDefined(value, typeof(XmlIgnoreAttribute));

                    if (isXmlIgnore)
                    {
                        continue;
                    }
                    var val = value.GetValue(item, null);

                    if (val == null)
                    {
                        continue;
                    }

                    XmlElement singleValue = doc.CreateElement(value.Name);

                    var type = doc.CreateAttribute("Namespace");
                    // The Namespace attribute holds the value's full type name, except for a
                    // property named Item, which is always tagged System.String.
                    type.InnerText = string.Compare(value.Name, "Item", StringComparison.Ordinal) == 0
                        ? typeof(string).ToString()
                        : val.GetType().ToString();
                    singleValue.Attributes.Append(type);

                    currentValueElement.AppendChild(singleValue);

                    // Recursing lets property values be nested graphs, images, colors, arrays or
                    // further collections.
                    WriteValueInto(doc, singleValue, val);
                }

                element.AppendChild(currentValueElement);
            }

            return element;
        }

        #region Create graph item

        /// <summary>Writes the screen points.</summary>
        /// <param name="doc">The document.</param>
        /// <param name="element">The element.</param>
        /// <param name="control">The screen points.</param>
        private static void WriteGraphItem(XmlDocument doc, XmlElement element, NORREFENFormCtrls control)
        {

            // A null or empty graph writes nothing and leaves the caller's element empty.
            if ((control?.Items == null) || !control.Items.Any())
            {
                return;
            }

            XmlElement activeScreen = element;

            // A single-instance graph is stored once under the SingleInstanceControls element and
            // is referenced by ID wherever it appears.
            if (control.IsSingleInstanceControl)
            {
                if (_singleInstanceControlsElement == null)
                {
                    _singleInstanceControlsElement = doc.CreateElement(@"SingleInstanceControls");
                }

                var first = control.Items.First();

                // Identity is the CtrlName of the graph's first item. A later graph with the same
                // first name reuses the ID recorded for the first one, even if its own
                // SingleInstanceControlID differs.
                var alreadyAdded = _singleInstanceControlIds.ContainsKey(first.CtrlName);

                if (!alreadyAdded)
                {
                    _singleInstanceControlIds[first.CtrlName] = control.SingleInstanceControlID;

                    var instanceControlSet = doc.CreateElement(@"ControlImageID");

                    var ident = doc.CreateAttribute(@"ID");
                    ident.InnerText = _singleInstanceControlIds[first.CtrlName];
                    instanceControlSet.Attributes.Append(ident);

                    _singleInstanceControlsElement.AppendChild(instanceControlSet);

                    // The first time a name is seen, the items are written under the new
                    // ControlImageID element rather than under the property element.
                    activeScreen = instanceControlSet;
                }

                if (element.Attributes[@"IsSingleInstanceControl"] != null)
                {
                    // bool.ToString writes False, marking the element as holding a reference
                    // rather than the control itself.
                    element.Attributes[@"IsSingleInstanceControl"].Value = false.ToString();
                }

                //Only a reference to the stored instance is written here
                element.InnerText = _singleInstanceControlIds[first.CtrlName];

                //If the object already exists within the container
                //we do not need to add it again
                if (alreadyAdded)
                {
                    return;
                }
            }


            // All screens may be in the control or only one
            foreach (var graphItem in control.Items)
            {
                // Any failure while writing an item, in single-instance and ordinary graphs alike,
                // is rethrown as a FormatException with the original as InnerException.
                try
                {
                    XmlElement screenElement = doc.CreateElement(graphItem.CtrlName);

                    XmlAttribute idAttributeForeignScreen = doc.CreateAttribute("Type");

                    idAttributeForeignScreen.InnerText = graphItem.AssemblyQualifiedName;

                    screenElement.Attributes.Append(idAttributeForeignScreen);

                    // activeScreen is the caller's element for ordinary graphs and the
                    // ControlImageID element for a first-seen single-instance graph.
                    activeScreen.AppendChild(screenElement);

                    // Filters keys the same way as CreateXML: sorted keys, ignored names dropped,
                    // and only the first key per string form kept. No progress is reported for
                    // nested items.
                    var propertyList = new Dictionary<string, object>(StringComparer.Ordinal);

                    var allKeys = new ArrayList(graphItem.PropertyList.Keys);
                    allKeys.Sort();

                    foreach (var item in allKeys)
                    {
                        if (PropertiesToIgnore.Contains(item.ToString()))
                        {
                            continue;
                        }

                        if (propertyList.ContainsKey(item.ToString()))
                        {
                            continue;
                        }

                        propertyList.Add(item.ToString(), graphItem.PropertyList[item]);

                    }

                    foreach (var elements in propertyList)
                    {
                        // Null values are skipped without creating an element.
                        if (elements.Value == null)
                        {
                            continue;
                        }

                        var nodeElement = doc.CreateElement(elements.Key);

                        var type = doc.CreateAttribute("Type");
                        type.InnerText = elements.Value.GetType().ToString();

                        nodeElement.Attributes.Append(type);


                        screenElement.AppendChild(nodeElement);

                        WriteValueInto(doc, nodeElement, elements.Value);
                    }
                }
                catch (Exception ex)
                {
                    throw new FormatException(@"Invalid single instance control.", ex);
                }
            }

        }
        #endregion
        #endregion
    }
}
