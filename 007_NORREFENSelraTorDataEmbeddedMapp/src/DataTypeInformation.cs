using System;
using System.Data.SqlTypes;
using System.Linq;


namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator
{
  /// <summary>
  /// Encapsulates the representation of a data type on a database, as appropriate
  /// to the embedded access library.
  /// </summary>
  public class DataTypeInformation
  {
    #region Public Properties

    /// <summary>
    /// Gets or sets the high-level data type, which we map onto the underlying
    /// column on the flat-file database.
    /// </summary>
    /// <value>A high-level enumerated data type, such as a number, a string, a
    /// timestamp, or perhaps some other data type that might be appropriate.</value>
    public EmbeddedEnums.ConnectorDataTypes EmbeddedDataType { get; set; }

    /// <summary>
    /// Gets or sets the additional data type information that may be needed if
    /// the high-level data type does not enough information, such as the attributes
    /// for a string attribute which would include text encoding, for example.
    /// </summary>
    /// <value>A enumerated sub data type, which is a refinement of <see cref="EmbeddedDataType"/>.</value>
    public EmbeddedEnums.ConnectorSubDataTypes EmbeddedSubDataType { get; set; }

    /// <summary>
    /// Gets or sets the maximum length text or data content.
    /// </summary>
    /// <value>The maximum length.</value>
    public ushort MaxLength { get; set; }

    #endregion

    #region Constructors
    
    /// <summary>
    /// Initializes a new instance of the <see cref="T:DataTypeInformation"/> class for
    /// those types that do not require sub data type informaiton or a maximum length.
    /// </summary>
    /// <param name="embeddedDataType">The internal connector data type.</param>
    /// <exception cref="InvalidOperationException">Indicates that the <see cref="EmbeddedEnums.ConnectorDataTypes.String"/>
    /// data type was passed in. Use the constructor that allows encoding type, maximum length
    /// to be specified to instantiate an instance of the <see cref="DataTypeInformation"/> class</exception>
    public DataTypeInformation(EmbeddedEnums.ConnectorDataTypes embeddedDataType)
    {
      // String columns are rejected here because they need an explicit sub data type and length,
      // which this constructor cannot supply.
      if (embeddedDataType == EmbeddedEnums.ConnectorDataTypes.String)
      {
        throw new InvalidOperationException(@"Use the constructor that allows encoding type, maximum length to be specified to instantiate an instance of the DataTypeInformation class with a data type of " +embeddedDataType.ToString()+ "." );
      }

      // Non-string types carry no sub data type, so it is marked Invalid, and the length defaults
      // to the largest text column size.
      EmbeddedDataType = embeddedDataType;
      EmbeddedSubDataType = EmbeddedEnums.ConnectorSubDataTypes.Invalid;
      MaxLength = Elements.Tables.Entries.Base.LinkTableEntryIODetails.MAX_MYSQL_TEXT_COLUMN_SIZE;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:DataTypeInformation"/> class.
    /// </summary>
    /// <param name="embeddedDataType">The internal connector data type.</param>
    /// <param name="subDataType">Optional parameter that could indicate the encoding used for a string, blob, or text
    /// data type or the endianness of a number for example.</param>
    /// <param name="maxLength">Maximum length of a string.</param>
    public DataTypeInformation(EmbeddedEnums.ConnectorDataTypes embeddedDataType, EmbeddedEnums.ConnectorSubDataTypes subDataType,
                               ushort maxLength)
    {
      EmbeddedDataType = embeddedDataType;
      EmbeddedSubDataType = subDataType;
      // The requested length is capped at the text column maximum, so a larger value is silently
      // reduced rather than rejected.
      MaxLength = Math.Min(Elements.Tables.Entries.Base.LinkTableEntryIODetails.MAX_MYSQL_TEXT_COLUMN_SIZE, maxLength);
    }
    
    #endregion
  }
}
