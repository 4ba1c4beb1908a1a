/*
 * Captures a tree of Windows Forms controls as a list of NORREFENFormCtrlItem entries and saves or
 * loads that list as a BinaryFormatter file. CreateControlsList flattens a root control and its
 * descendants parent-first, the constructor turns that sequence into items, and Serialize writes
 * them gzip-compressed. Deserialize reads a gzip or uncompressed file back with a temporary
 * assembly resolver hooked in, after which the deserialization callback moves entries from the
 * obsolete ArrayList field into the current list. Two attributes at the end carry a serialization
 * mode for properties and a visibility flag for classes.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.ScreenDesigner.Interfaces;

using JetBrains.Annotations;

#endregion

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    /// <summary>
    /// Marked serializable so BinaryFormatter stores the whole object graph, and the
    /// IDeserializationCallback implementation runs once that graph has been fully rebuilt.
    /// </summary>
    [Serializable]
    public class NORREFENFormCtrls : IDeserializationCallback
    {

#pragma warning disable CS0219

        /// <summary>
        /// Still serialized so files that keep their items here can be read; OnDeserialization
        /// copies its entries into mItems and then clears it.
        /// </summary>
        [Obsolete]
        private ArrayList ctrlItemList;
        
#pragma warning restore CS0219

        /// <summary>
        /// Not serialized, so after Deserialize it is null and IsSingleInstanceControl reads false
        /// until the internal setter assigns it again.
        /// </summary>
        [NonSerialized] private string mSingleInstanceControlId;


        /// <summary>
        /// Static list of property names shared by every instance; it is only exposed through
        /// PropertiesToIgnore and is not read elsewhere in this class.
        /// </summary>
        private static readonly List<string> _propertiesToIgnore = new List<string>
                                                                    {
                                                                        "BackgroundImage",
                                                                        "BackgroundImageLayout",
                                                                        "InitialImage",
                                                                        "ErrorImage",
                                                                        "Image",
                                                                        "Icon",
                                                                        "Size",
                                                                        "Parent",
                                                                        "Font",
                                                                        "ContextMenu",
                                                                        // Mono cannot serialize the stock cursors (Cursor.GetObjectData throws).
                                                                        "Cursor",
                                                                        "IsAccessible",
                                                                        "BindingContext",
                                                                        "CausesValidation",
                                                                        "CreateParams",
                                                                        "Controls",
                                                                        "SizeSupported",
                                                                        "CanSelect",
                                                                        "ForeColor",
                                                                        "CustomTabOffset",
                                                                        "Handle",
                                                                        "Capture",
                                                                        "RightToLeft",
                                                                        "Tag",
                                                                        "Focused",
                                                                        "AllowDrop",
                                                                        "CanFocus",
                                                                        "ContextMenuStrip",
                                                                        "FocusedControl",
                                                                        "ActiveControl",
                                                                        "CompanyName",
                                                                        "DataContext",
                                                                        "IsRestrictedWindow",
                                                                        "PropertyMap",
                                                                        "ProductName",
                                                                        "Site",
                                                                        "Text",
                                                                        "Username",
                                                                        "WindowsFormMainMenu"
                                                                    };

        /// <summary>
        /// Returns the shared list typed as a sequence, so callers can enumerate the names without
        /// a list-typed reference for adding to them.
        /// </summary>
        public static IEnumerable<string> PropertiesToIgnore
        {
            get { return _propertiesToIgnore; }
        }

        /// <summary>
        /// Returns the live mItems list rather than a copy, so items added later through the
        /// constructor or OnDeserialization show up here.
        /// </summary>
        [CanBeNull]
        [ItemNotNull]
        public IEnumerable<NORREFENFormCtrlItem> Items
        {
            get { return mItems; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public bool IsSingleInstanceControl
        {
            // Null, empty and whitespace-only ids all count as not single-instance.
            get { return !string.IsNullOrWhiteSpace(mSingleInstanceControlId); }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string SingleInstanceControlID
        {
            get { return mSingleInstanceControlId; }
            internal set { mSingleInstanceControlId = value; }
        }

        /// <summary>
        /// BinaryFormatter does not run field initializers when it rebuilds an object, which is why
        /// OnDeserialization checks this field for null.
        /// </summary>
        private readonly List<NORREFENFormCtrlItem> mItems = new List<NORREFENFormCtrlItem>();

        public NORREFENFormCtrls()
        {
        }

        public NORREFENFormCtrls([CanBeNull] [ItemNotNull][ItemCanBeNull] IEnumerable<Control> ctrls)
            : this(ctrls, false)
        {
        }

        /// <summary>
        /// Items are built in input order, so a parent has to come before its children for the
        /// isXmlExport skip to work, as it does with CreateControlsList. Example with isXmlExport
        /// true: for [Grid, Cell, Inner], where Grid's item holds a NORREFENFormCtrls property
        /// value and Cell and Inner are IControlInterface children, Grid becomes an item and its
        /// name is recorded; Cell's parent name is found, so Cell is recorded and skipped, and
        /// Inner is skipped the same way through Cell.
        /// </summary>
        public NORREFENFormCtrls([CanBeNull] [ItemNotNull][ItemCanBeNull] IEnumerable<Control> ctrls, bool isXmlExport)
        {
            List<string> namesAdded = null;
            if (ctrls == null)
                return;

            // The name list is only created when there is at least one control; with an empty
            // sequence the loop body never runs.
            if (ctrls.Any())
                namesAdded = new List<string>();

            foreach (Control ctrl in ctrls)
            {
                if (ctrl == null)
                    continue;

                // Without isXmlExport every non-null control becomes an item; names are still
                // recorded but never used to skip anything.
                if (isXmlExport && ctrl is IControlInterface)
                {
                    // only interface controls are subcontrols, if yes it would be 
                    // already added by it's parent control
                    if (ctrl.Parent != null && namesAdded.Contains(ctrl.Parent.Name))
                    {
                        namesAdded.Add(ctrl.Name);
                        continue;
                    }
                }

                var item = new NORREFENFormCtrlItem(ctrl, isXmlExport);
                mItems.Add(item);
                // A control that exports its sub-controls itself holds them in a NORREFENFormCtrls value.
                if (item.PropertyList.Values.OfType<NORREFENFormCtrls>().Any())
                    namesAdded.Add(ctrl.Name);
            }
        }


        /// <summary>
        /// Instance shortcut that passes this object to the static Serialize.
        /// </summary>
        public void Serialize([NotNull] string fileName)
        {
            Serialize(fileName, this);
        }

        /// <summary>
        /// The root is always first and included; descendants follow depth-first in pre-order. With
        /// createByDesigner set, only descendants with a Site are added, but the walk still
        /// descends through unsited ones, so a sited control inside an unsited panel is kept.
        /// Returns null only for a null root.
        /// </summary>
        [CanBeNull]
        [ItemNotNull]
        public static IEnumerable<Control> CreateControlsList(Control control, bool createByDesigner)
        {
            if (control == null)
                return null;

            List<Control> controls = new List<Control>{control};

            for (int i = 0; i < control.Controls.Count; i++)
            {
                // The Contains check keeps a control from being added twice; it is a linear
                // search, so long lists cost quadratic time.
                if (!controls.Contains(control.Controls[i]))
                    CollectControls(control.Controls[i], controls, control, createByDesigner);
            }
            
            return controls;
        }

        /// <summary>
        /// mainControl is only checked for null and passed down unchanged through the recursion.
        /// </summary>
        internal static void CollectControls(Control control, IList<Control> controls, Control mainControl, bool createByDesigner)
        {
            if (control == null || mainControl == null)
                return;

            if (!createByDesigner || control.Site != null)
                controls.Add(control);

            for (int i = 0; i < control.Controls.Count; i++)
            {
                if (!controls.Contains(control.Controls[i]))
                    CollectControls(control.Controls[i], controls, mainControl, createByDesigner);
            }
        }


        /// <summary>
        /// The whole graph is first serialized into memory and the bytes are then written through
        /// GZip, so files written here are always gzip-compressed.
        /// </summary>
        public static void Serialize(string fileName, NORREFENFormCtrls controls)
        {

            BinaryFormatter bf;

            // ArgumentException is thrown for a null, empty or whitespace name and for a null
            // controls object, before any file is created.
            if (String.IsNullOrWhiteSpace(fileName))
                throw new ArgumentException("fileName");
            if (controls == null)
                throw new ArgumentException("controls");

            // FileMode.Create truncates an existing file; the nested usings dispose the GZip
            // stream before the file, so the compressed trailer is written before the file closes.
            using (FileStream fs = File.Open(fileName, FileMode.Create))
            {
                using (GZipStream gs = new GZipStream(fs, CompressionMode.Compress))
                {
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        bf = new BinaryFormatter();
                        bf.Serialize((Stream)memoryStream, controls);
                        var buffer = memoryStream.ToArray();
                        gs.Write(buffer, 0, buffer.Length);
                    }
                }
            }
        }


        /// <summary>
        /// Returns null when the stream is neither uncompressed nor gzip, or when its root object
        /// is not a NORREFENFormCtrls; exceptions from reading propagate to the caller.
        /// </summary>
        public static NORREFENFormCtrls Deserialize(string fileName)
        {
            try
            {
                BinaryFormatter bf;

                // The resolver is attached only for the duration of this read; the finally block
                // detaches it on return and on exception alike.
                AppDomain.CurrentDomain.AssemblyResolve += SelraTorElements.AutomaticAssemblyResolve;

                using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 65536, FileOptions.SequentialScan))
                {
                    // The custom binder is consulted for the type names stored in the stream while
                    // objects are recreated.
                    bf = new BinaryFormatter
                         {
                             Binder = new ElementSerialzationBinder()
                         };

                    // Globals.ValidateCompression classifies the stream's contents, so both the
                    // plain files and the gzip files that Serialize produces can be read back.
                    CompressionModes mode = Globals.ValidateCompression(fs);
                    if (mode == CompressionModes.None)
                        return bf.Deserialize(fs) as NORREFENFormCtrls;

                    if (mode == CompressionModes.GZip)
                    {
                        using (GZipStream gz = new GZipStream(fs, System.IO.Compression.CompressionMode.Decompress))
                        {
                            return bf.Deserialize(gz) as NORREFENFormCtrls;
                        }
                    }

                    return null;
                }
            }
            finally
            {
                AppDomain.CurrentDomain.AssemblyResolve -= SelraTorElements.AutomaticAssemblyResolve;
            }
        }

        /// <summary>
        /// Runs after the whole graph is deserialized, so the obsolete list's items are fully built
        /// when they are copied.
        /// </summary>
        void IDeserializationCallback.OnDeserialization(object sender)
        {
            // Reflection is needed because mItems is readonly and cannot be assigned outside a
            // constructor.
            if (mItems == null)
                typeof(NORREFENFormCtrls)
                            .GetField("mItems", BindingFlags.Instance | BindingFlags.NonPublic)
                            .SetValue(this, new List<NORREFENFormCtrlItem>());

            // Entries are appended after any already in mItems, keeping the obsolete list's order.
            if (ctrlItemList != null)
            {
                foreach (NORREFENFormCtrlItem item in ctrlItemList)
                    this.mItems.Add(item);
            }

            // Clearing the obsolete field means a later Serialize writes items only through
            // mItems.
            ctrlItemList = null;
        }
    }

    /// <summary>
    /// Only one instance per property; the parameterless form leaves SerializationMode at Ignore.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class SerializationAttribute : Attribute
    {
        public SerializationMode SerializationMode {get;} = SerializationMode.Ignore;
        
        public SerializationAttribute()
        {
        }

        public SerializationAttribute(SerializationMode serializationMode)
        {
            this.SerializationMode = serializationMode;
        }
    }

    /// <summary>
    /// Inherited is true, so a derived class reports its base class's flag unless it declares its
    /// own.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class ToolboxVisibleAttribute : Attribute
    {
        public bool Visible { get; }

        public ToolboxVisibleAttribute(bool visible)
        {
            this.Visible = visible;
        }
    }

}
