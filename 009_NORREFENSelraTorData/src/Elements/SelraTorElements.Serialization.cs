/*
 * Static helpers for the element model: walking a container's design blocks, counting
 * event-enabled connectors, compatibility checks, and binary serialization. Every compatibility
 * check returns nothing and reports failure only by throwing InvalidOperationException with a
 * resource message. Saving first raises OnFileSaving, which can cancel the save, and then prepares
 * the model and writes it, optionally gzip-compressed. Loading temporarily hooks AppDomain
 * assembly resolution and calls Initialize on the result. Both directions use the formatter built
 * by GetBinaryFormatter, so the same binder and surrogate selector apply when writing and reading.
 */
using ErrorMessage = global::SelraTor.Data.Interface.v1._0.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using NORREFEN.Common;

namespace NORREFEN.SelraTor.Data.Elements
{
    public sealed partial class SelraTorElements
    {
        #region Validation Helper

        /// <summary>
        /// A null block gives an empty sequence. For a container, each direct item that is a
        /// DesignBlock is added; the container itself is added only if it is also a function block.
        /// With ignoreChildrens false, the walk also descends into child containers. Example:
        /// container A holds container B, and B holds function block X. With the default, the
        /// result is B alone; with false, it is B and X.
        /// </summary>
        public static IEnumerable<DesignBlock> GetDesignBlocks(DesignBlock designBlock,
            bool ignoreChildrens = true)
        {
            List<DesignBlock> list;

            if (designBlock == null)
            {
                return Enumerable.Empty<DesignBlock>();
            }

            list = new List<DesignBlock>();
            SelraTorContainer container = designBlock as SelraTorContainer;
            if (container != null)
            {
                foreach (DesignItem designItem in container.DesignItems)
                {
                    // The finally adds the direct item even when walking its children throws.
                    try
                    {
                        SelraTorContainer selraTorContainer;
                        if (!ignoreChildrens)
                        {
                            selraTorContainer = designItem as SelraTorContainer;
                            if (selraTorContainer != null)
                            {
                                foreach (DesignBlock childBlock in selraTorContainer.DesignItems.OfType<DesignBlock>())
                                {
                                    if (!list.Contains(childBlock))
                                    {
                                        list.Add(childBlock);
                                    }
                                    // The recursion can add blocks that are already in the list.
                                    // The Distinct at the end removes these repeats.
                                    list.AddRange(GetDesignBlocks(childBlock, false));
                                }
                            }
                        }
                    }
                    finally
                    {
                        DesignBlock block = designItem as DesignBlock;
                        if (block != null)
                        {
                            list.Add(block);
                        }
                    }
                }
            }
            // A function block passed on its own yields just itself.
            SelraTorFunctionBlock selraTorFunctionBlock = designBlock as SelraTorFunctionBlock;
            if (selraTorFunctionBlock != null)
            {
                list.Add(selraTorFunctionBlock);
            }

            // Duplicates can come from the recursion and from the finally adding an item already
            // collected. Distinct returns each block once.
            return list.Distinct();
        }

        /// <summary>
        /// Sums DesignBlock.GetEventEnabledConnectors over the blocks; an empty array returns 0.
        /// Example: blocks with 2 and 3 such connectors return 5.
        /// </summary>
        public static int GetEventEnabledConnectors(params SelraTorFunctionBlock[] functionBlocks)
        {
            int num;
            int index;
            SelraTorFunctionBlock[] selraTorFunctionBlockArray;
            SelraTorFunctionBlock selraTorFunctionBlock;

            if (functionBlocks.Length == 0)
            {
                return 0;
            }

            num = 0;
            for (selraTorFunctionBlockArray = functionBlocks, index = 0;
                index < selraTorFunctionBlockArray.Length;
                index++)
            {
                selraTorFunctionBlock = selraTorFunctionBlockArray[index];
                num = num + DesignBlock.GetEventEnabledConnectors(selraTorFunctionBlock);
            }

            return num;
        }

        // Compat of Data Type (FB DataTypes vs. client DataTypes)
        public static void CompatibilityOfDataType(SelraTorConnector source,
            SelraTorConnector destination)
        {
            CompatibilityOfDataType(source.Catalogue, destination.Catalogue);
        }

        /// <summary>
        /// Returns quietly when the catalogues are compatible; otherwise it throws, so callers
        /// treat completion as success.
        /// </summary>
        public static void CompatibilityOfDataType(SelraTorConnectorCatalogue source,
            SelraTorConnectorCatalogue destination)
        {
            if (SelraTorConnectorCatalogue.CompatibilityOfDataType(source, destination))
            {
                return;
            }
            throw new InvalidOperationException(ErrorMessage.MessageDataTypesIncompatible);
        }

        // Compat of Client Target Type
        public static void CompatibilityOfClientTargetType
            (SelraTorClient client, params SelraTorFunctionBlock[] functionBlocks)
        {
            CompatibilityOfClientTargetType(client.ClientType, functionBlocks);
        }

        public static void CompatibilityOfClientTargetType
            (SelraTorClient client, params SelraTorFunctionBlockCatalogue[] catalogues)
        {
            CompatibilityOfClientTargetType(client.ClientType, catalogues);
        }

        public static void CompatibilityOfClientTargetType
            (ClientTypes clientType, params SelraTorFunctionBlock[] functionBlocks)
        {
            // Blocks are reduced to their catalogues, and the check is made on those.
            CompatibilityOfClientTargetType(clientType,
                GetCatalogues(functionBlocks, true).ToArray());
        }

        public static void CompatibilityOfClientTargetType
            (ClientTypes clientType, params SelraTorFunctionBlockCatalogue[] catalogues)
        {
            if (!SelraTorClient.CompatibilityOfClientTargetType(clientType, catalogues))
            {
                // The client type is formatted into the message, so the error names the rejected
                // target type.
                throw new InvalidOperationException
                    (string.Format(ErrorMessage.MessageFbNotCompatibleWithTargetType,
                        clientType));
            }
        }

        // Compat of FB Configuration (FB DataType vs. FB Configuration)
        public static void CompatibilityOfFbConfig
            (SelraTorConnector source, SelraTorConnector destination)
        {
            CompatibilityOfFbConfig(source.Catalogue, destination.Catalogue);
        }

        public static void CompatibilityOfFbConfig
            (SelraTorConnectorCatalogue source, SelraTorConnectorCatalogue destination)
        {
            if (!SelraTorConnectorCatalogue.CompatibilityOfFbConfig(source, destination))
            {
                throw new InvalidOperationException(ErrorMessage.MessageFbSettingsIncompatible);
            }
        }

        // Compat: FB DLL
        public static void CompatibilityOfFunctionBlockWizards(params DesignBlock[] designBlocks)
        {
            string value;

            value = string.Empty;
            // The first block whose catalogue has a non-blank DllWizard sets the reference value.
            // Every later block must match it, ignoring case. Example: "A" then "a" passes, and
            // "A" then "B" throws. Design blocks that are not function blocks are ignored, and an
            // empty array passes.
            foreach (SelraTorFunctionBlock functionBlock in designBlocks.OfType<SelraTorFunctionBlock>())
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    value = functionBlock.Catalogue.DllWizard;
                }
                else
                {
                    // Once the reference is set, a later block with a blank DllWizard does not
                    // match and also throws.
                    if (string.Compare(value, functionBlock.Catalogue.DllWizard,
                            StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        continue;
                    }
                    throw new InvalidOperationException(ErrorMessage.MessageFbDllIncompatible);
                }
            }
        }

        #endregion

        #region Helper Binary Serialisation

        /// <summary>
        /// A new formatter is built on each call. The binder and surrogate selector must match
        /// between saving and loading.
        /// </summary>
        public static BinaryFormatter GetBinaryFormatter()
        {
            return new BinaryFormatter
            {
                Binder = ElementSerializationBinder.Instance,
                SurrogateSelector = ISerializationSurrogateProxySelector.Instance
            };
        }

        #endregion

        #region Helper File Serialisation

        public static void Serialize(SelraTorElements elements, string fileName, bool compressed = true)
        {
            SaveFile(elements, fileName, compressed);
        }

        public static void SaveFile(SelraTorElements elements, string fileName, bool compressed = true)
        {
            CancelEventArgs cancelEventArg;
            bool cancel;
            FileStream fileStream;
            BinaryFormatter binaryFormatter;
            GZipStream gZipStream;
            byte[] str;
            MemoryStream memoryStream;

            // A null, empty or whitespace file name is rejected before any event is raised.
            if (string.IsNullOrWhiteSpace(fileName))
            {
                throw new ArgumentException(ErrorMessage.MessageEmptyFileName);
            }

            // A handler can set Cancel. In that case nothing is prepared or written, and
            // OnFileSaved is not raised.
            cancelEventArg = new CancelEventArgs();
            elements.OnFileSaving(cancelEventArg);
            cancel = cancelEventArg.Cancel;

            if (!cancel)
            {
                // These steps change the in-memory model before the file is opened. If opening or
                // writing fails, the model keeps the new FileVersion and user information.
                elements.PrepareForSerialization();
                elements.FileVersion = ActualFileVersion;
                elements.Information.AddUserInformation();
                // FileMode.Create overwrites an existing file.
                using (fileStream = new FileStream(fileName, FileMode.Create))
                {
                    binaryFormatter = GetBinaryFormatter();

                    if (compressed == false)
                    {
                        binaryFormatter.Serialize(fileStream, elements);
                    }
                    else
                    {
                        gZipStream = new GZipStream(fileStream, CompressionMode.Compress);
                        using (gZipStream)
                        {
                            // The whole model is serialized into memory first, and then written to
                            // the gzip stream in one call. The gzip stream is disposed inside the
                            // file stream's using block, which flushes the compressed data.
                            memoryStream = new MemoryStream();
                            using (memoryStream)
                            {
                                binaryFormatter.Serialize(memoryStream, elements);
                                str = memoryStream.ToArray();
                            }

                            gZipStream.Write(str, 0, str.Length);
                        }
                    }
                }

                // Raised only after the streams are closed, so handlers see a complete file.
                elements.OnFileSaved(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Unlike SaveFile, this overload raises no events, applies no compression, and neither
        /// sets FileVersion nor adds user information.
        /// </summary>
        public static byte[] Serialize(SelraTorElements elements)
        {
            BinaryFormatter binaryFormatter;
            byte[] result;
            MemoryStream memoryStream;

            elements.PrepareForSerialization();
            binaryFormatter = GetBinaryFormatter();
            memoryStream = new MemoryStream();
            using (memoryStream)
            {
                binaryFormatter.Serialize(memoryStream, elements);
                result = memoryStream.ToArray();
            }

            return result;
        }

        public static SelraTorElements Deserialize(byte[] input)
        {
            SelraTorElements selraTorElement;
            MemoryStream memoryStream;
            SelraTorElements obj;

            // An empty array is rejected before the resolve handler is attached.
            if (input.Length == 0)
            {
                throw new ArgumentException(ErrorMessage.MessageEmptyInput);
            }

            // The handler is attached only for this call. The finally removes it even when
            // deserialization throws.
            AppDomain.CurrentDomain.AssemblyResolve += AutomaticAssemblyResolve;
            try
            {
                memoryStream = new MemoryStream(input);
                using (memoryStream)
                {
                    obj = GetBinaryFormatter().Deserialize(memoryStream) as SelraTorElements;
                    // Initialize runs on the loaded object before it is returned.
                    obj.Initialize();
                    selraTorElement = obj;
                }
            }
            finally
            {
                AppDomain.CurrentDomain.AssemblyResolve -= AutomaticAssemblyResolve;
            }

            return selraTorElement;
        }

        public static SelraTorElements Deserialize(string fileName)
        {
            // Loading from a file goes through LoadFile.
            return LoadFile(fileName);
        }

        #endregion
    }
}
