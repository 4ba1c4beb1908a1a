namespace SelraTor.Data.Interface.v1._0
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("SelraTor.Data.Interface.v1._0.Resources.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string ArgumentException_CryptoKeyLength
        {
            get
            {
                return ResourceManager.GetString("ArgumentException_CryptoKeyLength", resourceCulture);
            }
        }

        internal static string ArgumentException_CryptoVectorLength
        {
            get
            {
                return ResourceManager.GetString("ArgumentException_CryptoVectorLength", resourceCulture);
            }
        }

        internal static string ArgumentException_StartPositionLastIndex
        {
            get
            {
                return ResourceManager.GetString("ArgumentException_StartPositionLastIndex", resourceCulture);
            }
        }

        internal static string ArgumentException_StartPositionLesserZero
        {
            get
            {
                return ResourceManager.GetString("ArgumentException_StartPositionLesserZero", resourceCulture);
            }
        }

        internal static string ArgumentOutOfRangeException_Parameter
        {
            get
            {
                return ResourceManager.GetString("ArgumentOutOfRangeException_Parameter", resourceCulture);
            }
        }

        internal static string CreateDataBase
        {
            get
            {
                return ResourceManager.GetString("CreateDataBase", resourceCulture);
            }
        }

        internal static string CreateStoredFunctionSplitString
        {
            get
            {
                return ResourceManager.GetString("CreateStoredFunctionSplitString", resourceCulture);
            }
        }

        internal static string CreateStoredProcedureGetAvgPerUnitForChart
        {
            get
            {
                return ResourceManager.GetString("CreateStoredProcedureGetAvgPerUnitForChart", resourceCulture);
            }
        }

        internal static string CreateStoredProcedureGetBetweenFromConnector
        {
            get
            {
                return ResourceManager.GetString("CreateStoredProcedureGetBetweenFromConnector", resourceCulture);
            }
        }

        internal static string CreateStoredProcedureGetLogFromTo
        {
            get
            {
                return ResourceManager.GetString("CreateStoredProcedureGetLogFromTo", resourceCulture);
            }
        }

        internal static string CreateStoredProcedureGetLogOfLast24Hours
        {
            get
            {
                return ResourceManager.GetString("CreateStoredProcedureGetLogOfLast24Hours", resourceCulture);
            }
        }

        internal static string CreateStoredProcedureGetLogOfLast4Weeks
        {
            get
            {
                return ResourceManager.GetString("CreateStoredProcedureGetLogOfLast4Weeks", resourceCulture);
            }
        }

        internal static string CreateStoredProcedureGetLogOfLast7Days
        {
            get
            {
                return ResourceManager.GetString("CreateStoredProcedureGetLogOfLast7Days", resourceCulture);
            }
        }

        internal static string CreateStoredProcedureGetLogOfPreviousMonth
        {
            get
            {
                return ResourceManager.GetString("CreateStoredProcedureGetLogOfPreviousMonth", resourceCulture);
            }
        }

        internal static string CreateStoredProcedureGetTopXFromConnector
        {
            get
            {
                return ResourceManager.GetString("CreateStoredProcedureGetTopXFromConnector", resourceCulture);
            }
        }

        internal static string CreateStoredProcedureReformatTableNames
        {
            get
            {
                return ResourceManager.GetString("CreateStoredProcedureReformatTableNames", resourceCulture);
            }
        }

        internal static string CreateStoredProcedureWriteLog
        {
            get
            {
                return ResourceManager.GetString("CreateStoredProcedureWriteLog", resourceCulture);
            }
        }

        internal static string DataBaseStoredFunctionSplitString
        {
            get
            {
                return ResourceManager.GetString("DataBaseStoredFunctionSplitString", resourceCulture);
            }
        }

        internal static string DataBaseStoredProcedureGetDataBetween
        {
            get
            {
                return ResourceManager.GetString("DataBaseStoredProcedureGetDataBetween", resourceCulture);
            }
        }

        internal static string DataBaseStoredProcedureGetDataTopX
        {
            get
            {
                return ResourceManager.GetString("DataBaseStoredProcedureGetDataTopX", resourceCulture);
            }
        }

        internal static string DataBaseStoredProcedureGetLogFromTo
        {
            get
            {
                return ResourceManager.GetString("DataBaseStoredProcedureGetLogFromTo", resourceCulture);
            }
        }

        internal static string DataBaseStoredProcedureGetLogOfLast24h
        {
            get
            {
                return ResourceManager.GetString("DataBaseStoredProcedureGetLogOfLast24h", resourceCulture);
            }
        }

        internal static string DataBaseStoredProcedureGetLogOfLast4Weeks
        {
            get
            {
                return ResourceManager.GetString("DataBaseStoredProcedureGetLogOfLast4Weeks", resourceCulture);
            }
        }

        internal static string DataBaseStoredProcedureGetLogOfLast7Days
        {
            get
            {
                return ResourceManager.GetString("DataBaseStoredProcedureGetLogOfLast7Days", resourceCulture);
            }
        }

        internal static string DataBaseStoredProcedureReformatTableNames
        {
            get
            {
                return ResourceManager.GetString("DataBaseStoredProcedureReformatTableNames", resourceCulture);
            }
        }

        internal static string DataBaseStoredProceduresGetAvgPerUnitForChart
        {
            get
            {
                return ResourceManager.GetString("DataBaseStoredProceduresGetAvgPerUnitForChart", resourceCulture);
            }
        }

        internal static string DeleteAllUserDefinedStoredProcedures
        {
            get
            {
                return ResourceManager.GetString("DeleteAllUserDefinedStoredProcedures", resourceCulture);
            }
        }

        internal static string ErrorCreateClient
        {
            get
            {
                return ResourceManager.GetString("ErrorCreateClient", resourceCulture);
            }
        }

        internal static string ErrorInvalidDatatypes
        {
            get
            {
                return ResourceManager.GetString("ErrorInvalidDatatypes", resourceCulture);
            }
        }

        internal static string ErrorStartManagement
        {
            get
            {
                return ResourceManager.GetString("ErrorStartManagement", resourceCulture);
            }
        }

        internal static string FileNotFoundException
        {
            get
            {
                return ResourceManager.GetString("FileNotFoundException", resourceCulture);
            }
        }

        internal static string MessageFbSettingsIncompatible
        {
            get
            {
                return ResourceManager.GetString("MessageFbSettingsIncompatible", resourceCulture);
            }
        }

        internal static string MessagePasteCatalogueDifferences
        {
            get
            {
                return ResourceManager.GetString("MessagePasteCatalogueDifferences", resourceCulture);
            }
        }

        internal static string PlaceHolder
        {
            get
            {
                return ResourceManager.GetString("PlaceHolder", resourceCulture);
            }
        }

        internal static string PoolingUnknownDatatype
        {
            get
            {
                return ResourceManager.GetString("PoolingUnknownDatatype", resourceCulture);
            }
        }

        internal static string PoolingUnknownDatatypeQueue
        {
            get
            {
                return ResourceManager.GetString("PoolingUnknownDatatypeQueue", resourceCulture);
            }
        }

        internal static string PoolingUnknownMode
        {
            get
            {
                return ResourceManager.GetString("PoolingUnknownMode", resourceCulture);
            }
        }

        internal static string PoolingUnknownModeQueue
        {
            get
            {
                return ResourceManager.GetString("PoolingUnknownModeQueue", resourceCulture);
            }
        }
            internal static string FunctionBlockTitle
        {
            get
            {
                return ResourceManager.GetString("FunctionBlockTitle", resourceCulture);
            }
        }

        internal static string MessageDataTypesIncompatible
        {
            get
            {
                return ResourceManager.GetString("MessageDataTypesIncompatible", resourceCulture);
            }
        }

        internal static string MessageEmptyFileName
        {
            get
            {
                return ResourceManager.GetString("MessageEmptyFileName", resourceCulture);
            }
        }

        internal static string MessageEmptyInput
        {
            get
            {
                return ResourceManager.GetString("MessageEmptyInput", resourceCulture);
            }
        }

        internal static string MessageFbDllIncompatible
        {
            get
            {
                return ResourceManager.GetString("MessageFbDllIncompatible", resourceCulture);
            }
        }

        internal static string MessageFbNotCompatibleWithTargetType
        {
            get
            {
                return ResourceManager.GetString("MessageFbNotCompatibleWithTargetType", resourceCulture);
            }
        }
    }
}
