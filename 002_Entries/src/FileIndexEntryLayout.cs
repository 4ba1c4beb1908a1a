   using NORREFEN.Common.Runtime.InteropServices;
  using System;
  using System.IO;
  using System.Linq;
  using System.Reflection;
  using System.Reflection.Emit;
  using System.Runtime.InteropServices;
  using System.Text;
  using System.Threading;
  
  using FileIndexEntry = NORREFEN.Data.Embedded.FileContainer.Entries.FileIndexEntry;
  
/// <summary>
    /// Defines the <see cref="FileIndexEntryLayout" />
    /// </summary>
  internal class FileIndexEntryLayout
  {
    /// <summary>
        /// Defines the MagicIdentifierPrefix
        /// </summary>
    private const string MagicIdentifierPrefix = "ACXFCv";
    /// <summary>
        /// Defines the methodToClass
        /// </summary>
    private const string methodToClass = "ToClass";
    /// <summary>
        /// Defines the LocalEncoding
        /// </summary>
    private static readonly Encoding LocalEncoding = Encoding.UTF8;
    /// <summary>
        /// Defines the methodInfo
        /// </summary>
    private MethodInfo methodInfo;
    /// <summary>
        /// Defines the magicIdentifierDataLength
        /// </summary>
    private static readonly int magicIdentifierDataLength = GenerateMagicIdentifierData(0).Length;
    /// <summary>
        /// Gets the MagicIdentifierDataLength
        /// </summary>
    public static int MagicIdentifierDataLength { get { return magicIdentifierDataLength; } }
    /// <summary>
        /// Gets the Version
        /// </summary>
    public int Version { get; }
    /// <summary>
        /// Gets a value indicating whether InvertEndianness
        /// </summary>
    public bool InvertEndianness { get; }
    /// <summary>
        /// Gets the Alignment
        /// </summary>
    public PackingSize Alignment { get; }
    /// <summary>
        /// Gets the MagicIdentifierData
        /// </summary>
    public byte[] MagicIdentifierData { get; }
    /// <summary>
        /// Gets the Type
        /// </summary>
    public Type Type { get; }
    /// <summary>
        /// Gets the FileEntrySize
        /// </summary>
    public int FileEntrySize { get; }
    /// <summary>
        /// Initializes a new instance of the <see cref="FileIndexEntryLayout"/> class.
        /// </summary>
        /// <param name="version">The version<see cref="int"/></param>
        /// <param name="invertEndianness">The invertEndianness<see cref="bool"/></param>
        /// <param name="alignment">The alignment<see cref="PackingSize"/></param>
    public FileIndexEntryLayout(int version, bool invertEndianness, PackingSize alignment)
    {
      Version = version;
      InvertEndianness = invertEndianness;
      Alignment = alignment;
      MagicIdentifierData = GenerateMagicIdentifierData(Version);
      // The type is cloned so that each layout can give the entry its own packing size without
      // changing FileIndexEntry itself.
      Type = CloneType(typeof(FileIndexEntry), Version, Alignment);
      // This is the marshalled size of the clone, put through CalculateSizeAccordingAlignment for
      // the chosen packing.
      FileEntrySize = Marshal.SizeOf(Type).CalculateSizeAccordingAlignment(Alignment);
      // FromBytesTo is closed over the runtime type once here, so ParseEntry does not look the
      // method up again.
      methodInfo = typeof(MarshalExtensions).GetMethod(nameof(MarshalExtensions.FromBytesTo)).MakeGenericMethod(Type);
    }
    /// <summary>
        /// Clone a type to a new type having the same fields but different attributes
        /// </summary>
        /// <param name="originalType">The originalType<see cref="Type"/></param>
        /// <param name="version">The version<see cref="int"/></param>
        /// <param name="fileIndexEntryAlignment">The fileIndexEntryAlignment<see cref="PackingSize"/></param>
        /// <returns>The <see cref="Type"/></returns>
    private static Type CloneType(Type originalType, int version, PackingSize fileIndexEntryAlignment)
    {
      string TypeName = string.Format(methodToClass /* = ToClass */, originalType.Name, version);
      // Marshal.SizeOf throws for a class without sequential or explicit layout, so sequential
      // layout is forced on.
      TypeAttributes TypeAttributes = originalType.Attributes | TypeAttributes.SequentialLayout;
      // Mono lays out the types of a run-only dynamic assembly without their packing size, so
      // each clone is saved in an assembly of its own and loaded from there.
      AssemblyName DynamicAssemblyName = new AssemblyName(Guid.NewGuid().ToString("N"));
      string DynamicAssemblyFileName = DynamicAssemblyName.Name + ".dll";
      AssemblyBuilder NewAssemblyBuilder = Thread.GetDomain().DefineDynamicAssembly(DynamicAssemblyName, AssemblyBuilderAccess.Save, Path.GetTempPath());
      ModuleBuilder ModuleBuilder = NewAssemblyBuilder.DefineDynamicModule(DynamicAssemblyName.Name, DynamicAssemblyFileName);
      // The packing size here becomes the Pack value of the new type.
      TypeBuilder NewTypeBuilder = ModuleBuilder.DefineType(TypeName, TypeAttributes, typeof(object), fileIndexEntryAlignment);
      FieldInfo[] FieldInfoCollection = originalType.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
      for (int i = 0; i < FieldInfoCollection.Length; i++)
      {
        FieldInfo FieldInfo = FieldInfoCollection[i];
        FieldBuilder FieldBuilder = NewTypeBuilder.DefineField(FieldInfo.Name, FieldInfo.FieldType, FieldInfo.Attributes);
        foreach (CustomAttributeData CustomAttributeData in FieldInfo.GetCustomAttributesData())
        {
          // Only MarshalAs attributes with ByValTStr are copied, and every other field attribute
          // is dropped.
          if (CustomAttributeData.AttributeType != typeof(MarshalAsAttribute))
            continue;
          // MarshalAsAttribute constructors take exactly one argument, so First() has one to
          // return.
          var ConstructorArgument = CustomAttributeData.ConstructorArguments.First();
          if (ConstructorArgument.ArgumentType != typeof(UnmanagedType))
            continue;
          if ((UnmanagedType)ConstructorArgument.Value != UnmanagedType.ByValTStr)
            continue;
          // Only SizeConst is carried over, because ByValTStr needs it to fix the inline string
          // length. It is read from the attribute itself, because Mono's CustomAttributeData of
          // MarshalAs holds no named arguments.
          ConstructorInfo ConstructorInfo = CustomAttributeData.Constructor;
          object[] ConstructorArgs = CustomAttributeData.ConstructorArguments.Select(x => x.Value).ToArray();
          FieldInfo[] Fields = { typeof(MarshalAsAttribute).GetField(nameof(MarshalAsAttribute.SizeConst)) };
          object[] FieldValues = { FieldInfo.GetCustomAttribute<MarshalAsAttribute>().SizeConst };
          CustomAttributeBuilder CustomAttributeBuilder = new CustomAttributeBuilder(ConstructorInfo, ConstructorArgs, Fields, FieldValues);
          FieldBuilder.SetCustomAttribute(CustomAttributeBuilder);
        }
      }
      NewTypeBuilder.CreateType();
      NewAssemblyBuilder.Save(DynamicAssemblyFileName);
      string DynamicAssemblyPath = Path.Combine(Path.GetTempPath(), DynamicAssemblyFileName);
      try
      {
        return Assembly.Load(File.ReadAllBytes(DynamicAssemblyPath)).GetType(TypeName, true);
      }
      finally
      {
        File.Delete(DynamicAssemblyPath);
      }
    }
    /// <summary>
        /// The ParseEntry
        /// </summary>
        /// <param name="entryData">The entryData<see cref="byte[]"/></param>
        /// <returns>The <see cref="FileIndexEntry"/></returns>
    public FileIndexEntry ParseEntry(byte[] entryData)
    {
      // FromBytesTo is static, so the target is null. The byte order flag goes along with every
      // call.
      var NewAlignedStructure = methodInfo.Invoke(null, new object[] { entryData, InvertEndianness });
      FileIndexEntry NewFileIndexEntry = new FileIndexEntry();
      // The values are copied back so callers only ever get FileIndexEntry, never the dynamic
      // type.
      NewAlignedStructure.CopyAllPossibleFieldsTo(NewFileIndexEntry);
      return NewFileIndexEntry;
    }

    /// <summary>
    /// LocalEncoding is declared above magicIdentifierDataLength, so it is set before this runs
    /// during static initialization.
    /// </summary>
    private static byte[] GenerateMagicIdentifierData(int version)
    {
      // The result is the prefix followed by the formatted version. MagicIdentifierDataLength is
      // taken from version 0, so it only holds for versions that format to the same length.
      return LocalEncoding.GetBytes(MagicIdentifierPrefix + version.ToString(Module.p2));
    }

  }
