using System;
using System.Collections.Generic;
using System.Data;
using NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables
{
    /// <summary>
    /// The configuration of one function block as the controller reads it: the block's setting
    /// values in table order, each in its embedded form (see Globals.GetValueData). The catalogue
    /// id and the memory size are catalogue data that go to the call table and the system index,
    /// so they are not part of it.
    /// </summary>
    public class FunctionBlockConfig
    {
        private readonly byte[] data;

        public FunctionBlockConfig(SelraTorFunctionBlock block, UInt16 callTableEntryNo)
        {
            if (block == null)
                throw new ArgumentNullException("block");

            CallTableEntryNo = callTableEntryNo;

            List<byte> bytes = new List<byte>();
            // A block without settings has an empty configuration.
            if (block["Setting", true] != null)
            {
                using (DataTable settings = SelraTorFunctionBlockConfiguration.GetSettingDataTable(block))
                {
                    foreach (DataRow row in settings.Rows)
                    {
                        string name = row[SelraTorFunctionBlockConfiguration.ColumnName] as string;
                        if (String.Compare(name, SelraTorFunctionBlockConfiguration.CatalogIdParameterName, StringComparison.OrdinalIgnoreCase) == 0 ||
                            String.Compare(name, SelraTorFunctionBlockConfiguration.FBConfigLengthParameterName, StringComparison.OrdinalIgnoreCase) == 0)
                            continue;

                        DataTypeInformation typeInfo = Globals.GetEmbeddedDataType((SelraTorDataType)(int)row[SelraTorFunctionBlockConfiguration.ColumnDataType]);
                        bytes.AddRange(Globals.GetValueData(row[SelraTorFunctionBlockConfiguration.ColumnValue], typeInfo));
                    }
                }
            }
            data = bytes.ToArray();
        }

        /// <summary>
        /// Local id of the block, its index in the call table; it names the block's config file.
        /// </summary>
        public UInt16 CallTableEntryNo { get; private set; }

        public byte[] GetBytes()
        {
            return (byte[])data.Clone();
        }
    }
}
