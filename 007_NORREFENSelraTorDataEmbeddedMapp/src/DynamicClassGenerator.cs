using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;

namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator
{
  /// <summary>
  /// A class that converts from a definition of a managed class to a class
  /// that matches how data is stored on the inside of a database table schema.
  /// 
  /// We piggy back on GUIDs to provide more uniqueness in the assembly name
  /// as well as in the module name.
  /// </summary>
  public static class DynamicClassGenerator
  {
    #region Private Parameters

    /// <summary>
    /// The assembly name is fixed once per process. The GUID suffix keeps it distinct from other
    /// dynamic assemblies in the same application domain.
    /// </summary>
    private static readonly string ASSEMBLY_NAME = @"TempAssembly" + Guid.NewGuid().ToString("N");
    /// <summary>
    /// Created lazily on first use and then shared by every generated type, so all types live in
    /// one module and their names must not collide.
    /// </summary>
    private static ModuleBuilder moduleBuilder;
    /// <summary>
    /// Cached single-byte marshalling attribute for bool fields, built once and reused on every
    /// bool field.
    /// </summary>
    private static CustomAttributeBuilder stringMetadataBuilder;

    /// <summary>
    /// Cache of ByValTStr attributes keyed by SizeConst, so each distinct string width builds its
    /// attribute only once. Access is not synchronized.
    /// </summary>
    private static readonly Dictionary<Int32, CustomAttributeBuilder>
      stringMetaData = new Dictionary<Int32, CustomAttributeBuilder>();

    /// <summary>
    /// Mono's marshaller ignores MarshalAs on the fields of types that exist only in memory
    /// (strings become pointers, booleans four bytes). Under Mono each type is therefore built in
    /// an assembly of its own, saved and loaded again, so the marshaller reads the field
    /// marshalling from its metadata.
    /// </summary>
    private static readonly bool loadTypesFromSavedAssembly = Type.GetType("Mono.Runtime") != null;

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets or sets a value indicating whether [marshal boolean as single byte].
    /// </summary>
    /// <value><c>true</c> if [marshal boolean as single byte]; otherwise, <c>false</c>.</value>
    public static bool MarshalBooleanAsSingleByte { get; set; }

    #endregion

    #region Static Constructor

    /// <summary>
    /// Initializes the <see cref="DynamicClassGenerator"/> class.
    /// </summary>
    static DynamicClassGenerator()
    {
      // Defaults to marshalling bool as one byte rather than the four-byte Win32 BOOL, so rows
      // stay compact. It is read when each type is built.
      MarshalBooleanAsSingleByte = true;
    }

    #endregion

    #region CreateDynamicClass() methods

    /// <summary>
    /// Dynamically generates a temporary class for the specified set of fields.
    /// </summary>
    /// <param name="fields">The fields that need to exist on the class.</param>
    /// <returns>A reference to the dynamically generated class, including all of the specified fields.</returns>
    public static object CreateDynamicClass(List<ClassFieldDetails> fields)
    {
      return CreateDynamicClass(fields, PackingSize.Unspecified);
    }

    /// <summary>
    /// Dynamically generates a temporary class for the specified set of fields.
    /// </summary>
    /// <param name="fields">The fields that need to exist on the class.</param>
    /// <param name="className">Name of the class to be used to instantiate the dynamic class.</param>
    /// <returns>A reference to the dynamically generated class, including all of the specified fields.</returns>
    public static object CreateDynamicClass(List<ClassFieldDetails> fields, String className)
    {
      return DynamicClassGenerator.CreateDynamicClass(fields, PackingSize.Unspecified, className);
    }

    /// <summary>
    /// Dynamically generates a temporary class for the specified set of fields, assuming
    /// that the class will have to align its content on a specific packing size.
    /// </summary>
    /// <param name="fields">The fields that need to exist on the class.</param>
    /// <param name="packingSize">Size of the packing.</param>
    /// <returns>A reference to the dynamically generated class, including all of the specified fields,
    /// where the content is aligned by the specified packing size.</returns>
    public static object CreateDynamicClass(List<ClassFieldDetails> fields, PackingSize packingSize)
    {
        return CreateDynamicClass(fields, packingSize, null);
    }

    /// <summary>
    /// Dynamically generates a temporary class for the specified set of fields, assuming
    /// that the class will have to align its content on a specific packing size.
    /// </summary>
    /// <param name="fields">The fields that need to exist on the class.</param>
    /// <param name="packingSize">Size of the packing.</param>
    /// <param name="className">Name of the class to be used to instantiate the dynamic class.</param>
    /// <returns>A reference to the dynamically generated class, including all of the specified fields,
    /// where the content is aligned by the specified packing size.</returns>
    public static object CreateDynamicClass(List<ClassFieldDetails> fields, PackingSize packingSize, string className)
    {
      // Every call defines a new type, even when the fields are the same. With an explicit class
      // name, a repeated name in the shared module will fail.
      Type type = CreateTypeByReflection(fields, packingSize, className);
      object projectData = Activator.CreateInstance(type);

      foreach (ClassFieldDetails fd in fields)
      {
        // Names left null were filled in by CreateTypeByReflection, so every entry has a name by
        // this point.
        FieldInfo field = type.GetField(fd.Name);

        if (field == null)
        {
          throw new InvalidOperationException(string.Format(@"Unspecified field {0}", fd.Name));
        }

        // Offsets are only meaningful with sequential layout, and that layout is applied only when
        // a packing size is given. Unspecified packing leaves FieldOffset untouched.
        if (packingSize != PackingSize.Unspecified)
        {
          // The offset is written back onto the caller's field details, so the list doubles as the
          // layout map for reading and writing rows.
          fd.FieldOffset = Marshal.OffsetOf(type, fd.Name).ToInt32();
        }

        // The value must be assignable to the declared field type, or SetValue throws.
        field.SetValue(projectData, fd.Value);
      }

      return projectData;
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Creates the type by reflection, using the assembly name and a module builder
    /// vestige.
    /// </summary>
    /// <param name="fields">The fields.</param>
    /// <param name="packingSize">Size of the packing.</param>
    /// <param name="className">Name of the class.</param>
    /// <returns>A new type that could be used to dynamically created an object instance
    /// of that specified type.</returns>
    private static Type CreateTypeByReflection(List<ClassFieldDetails> fields, PackingSize packingSize, String className)
    {
      AssemblyBuilder savedAssemblyBuilder = null;
      TypeBuilder tb = CreateTypeBuilder(packingSize, className, ref savedAssemblyBuilder);

      // Activator.CreateInstance needs a public parameterless constructor, so one is defined
      // explicitly.
      tb.DefineDefaultConstructor(
        MethodAttributes.Public
        | MethodAttributes.Family
        | MethodAttributes.SpecialName
        | MethodAttributes.FamANDAssem
        | MethodAttributes.RTSpecialName);

      // Field order in this list becomes the declaration order, and with sequential layout that is
      // the binary order of the row.
      foreach (ClassFieldDetails fd in fields)
      {
        if (fd.Name == null)
        {
          // Generated names are written back into the caller's list so CreateDynamicClass can find
          // the fields by name afterwards.
          fd.Name = ClassFieldDetails.GenerateName();
        }

        CreateField(tb, fd.Name, fd.Type, fd.Value, fd.SizeConst);
      }

      Type type = tb.CreateType();
      if (savedAssemblyBuilder != null)
      {
        string fileName = savedAssemblyBuilder.GetName().Name + ".dll";
        string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), fileName);
        savedAssemblyBuilder.Save(fileName);
        type = Assembly.Load(System.IO.File.ReadAllBytes(path)).GetType(type.FullName, true);
        System.IO.File.Delete(path);
      }
      return type;
    }

    /// <summary>
    /// Creates the type builder.
    /// </summary>
    /// <param name="packingSize">Size of the packing.</param>
    /// <param name="className">Name of the class that will be created, or null for a generated class.</param>
    /// <returns>A type builder instance that encapsulates a packing size, is made to be Public,
    /// specific about field layout (vis. <see cref="TypeAttributes.SequentialLayout"/>.</returns>
    private static TypeBuilder CreateTypeBuilder(PackingSize packingSize, string className, ref AssemblyBuilder savedAssemblyBuilder)
    {
      // A generated name gets a GUID suffix so repeated calls do not collide within the shared
      // module.
      string typeName = className ?? @"TempClass" + Guid.NewGuid().ToString("N");

      TypeAttributes typeAttributes = TypeAttributes.Public | TypeAttributes.BeforeFieldInit;

      if (packingSize != PackingSize.Unspecified)
      {
        // Sequential layout is what makes Marshal.OffsetOf and fixed-row marshalling follow the
        // declared field order.
        typeAttributes |= TypeAttributes.SequentialLayout;
      }
      else
      {
        // NotPublic is zero, so this OR leaves the attributes unchanged and the type remains
        // public.
        typeAttributes |= TypeAttributes.NotPublic;
      }

      // Created lazily and without locking, so concurrent first calls could each build a module.
      if (moduleBuilder == null)
      {
        moduleBuilder = CreateModuleBuilder();
      }

      if (loadTypesFromSavedAssembly)
      {
        string assemblyName = @"TempAssembly" + Guid.NewGuid().ToString("N");
        savedAssemblyBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(assemblyName), AssemblyBuilderAccess.RunAndSave, System.IO.Path.GetTempPath());
        return savedAssemblyBuilder.DefineDynamicModule(assemblyName, assemblyName + ".dll").DefineType(typeName, typeAttributes, null, packingSize);
      }

      TypeBuilder tb = moduleBuilder.DefineType(typeName, typeAttributes, null, packingSize);

      return tb;
    }

    /// <summary>
    /// Creates the wrapper (or proxy) field on the temporary class being
    /// built and initializes it to a specific value.
    /// </summary>
    /// <param name="typeBuilder">The type builder.</param>
    /// <param name="name">The name.</param>
    /// <param name="fieldType">Type of the field.</param>
    /// <param name="val">The val.</param>
    /// <param name="sizeConst">The size const.</param>
    private static void CreateField(TypeBuilder typeBuilder, string name, Type fieldType, object val, int sizeConst)
    {
      FieldBuilder field = typeBuilder.DefineField(name, fieldType, FieldAttributes.Public);

      // Only bool and string fields get marshalling attributes. Other types use their default
      // marshalled form.
      if (fieldType == typeof(bool))
      {
        bool marshalAsByteValue = MarshalBooleanAsSingleByte;

        if (marshalAsByteValue)
        {
          if (stringMetadataBuilder == null)
          {
            stringMetadataBuilder = GenerateUnmanagedType(UnmanagedType.I1);
          }

          field.SetCustomAttribute(stringMetadataBuilder);
        }
      }

      else if (fieldType == typeof(string))
      {
        // ByValTStr embeds a fixed character array inline, and SizeConst sets its width. Strings
        // longer than that are truncated when marshalled.
        if (!stringMetaData.ContainsKey(sizeConst))
        {
          stringMetaData[sizeConst] = GenerateUnmanagedType(UnmanagedType.ByValTStr, sizeConst);
        }

        field.SetCustomAttribute(stringMetaData[sizeConst]);
      }
    }

    /// <summary>
    /// Creates the module builder.
    /// </summary>
    /// <returns>A module builder based upon the name to be used in the Assembly and the Assembly Builder.</returns>
    private static ModuleBuilder CreateModuleBuilder()
    {
      // Run-only access means the assembly lives in memory and cannot be saved.
      AssemblyBuilder assemblyBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(ASSEMBLY_NAME), AssemblyBuilderAccess.Run);
      ModuleBuilder moduleBuilder = assemblyBuilder.DefineDynamicModule(ASSEMBLY_NAME);

      return moduleBuilder;
    }

    /// <summary>
    /// Generates the unmanaged type attribute to include the type of marshalling that needs to take place.
    /// </summary>
    /// <param name="type">The type of marshalling.</param>
    /// <returns>A new custom attribute encapsulating the type of marshalling that needs to take place
    /// when serializing out binary blobs.</returns>
    private static CustomAttributeBuilder GenerateUnmanagedType(UnmanagedType type)
    {
      Type marshalAsType = typeof(MarshalAsAttribute);
      ConstructorInfo marshalAsCtor = marshalAsType.GetConstructor(new[] { typeof(UnmanagedType) });
      CustomAttributeBuilder stringLengthBuilder = new CustomAttributeBuilder(marshalAsCtor, new object[] { type });

      return stringLengthBuilder;
    }

    /// <summary>
    /// Generates the a custom attribute encapsulating the unmanaged type attribute, to include
    /// the type of marshalling that needs to take place, and the size of the underlying string field.
    /// </summary>
    /// <param name="type">The type of marshalling.</param>
    /// <param name="sizeConst">Size of the underlying const.</param>
    /// <returns>A new custom attribute encapsulating the type of marshalling that needs to take place
    /// when serializing out binary blobs, and the set size of the specific string field.</returns>
    private static CustomAttributeBuilder GenerateUnmanagedType(UnmanagedType type, Int32 sizeConst)
    {
      CustomAttributeBuilder stringLengthBuilder;
      Type marshalAsType = typeof(MarshalAsAttribute);
      ConstructorInfo marshalAsCtor = marshalAsType.GetConstructor(new[] { typeof(UnmanagedType) });
      // SizeConst is a public field of MarshalAsAttribute, not a constructor parameter, so it must
      // be set as a named field.
      FieldInfo marshalAsFieldSizeConst = marshalAsType.GetField("SizeConst");
      stringLengthBuilder = new CustomAttributeBuilder(marshalAsCtor, new object[] { type }, new[] { marshalAsFieldSizeConst }, new object[] { sizeConst });

      return stringLengthBuilder;
    }
    #endregion
  }
}
