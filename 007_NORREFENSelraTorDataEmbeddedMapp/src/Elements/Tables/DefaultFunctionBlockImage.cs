/*
 * Builds the default function block image file. A running byte total is kept up to date as the
 * single cache entry is set and as connector entries are added, removed, replaced or cleared, and
 * Save uses that total to size one buffer. Save writes the cache entry first and then each
 * connector in list order, all serialized with 4-byte packing. It returns a CRC32 of the whole
 * buffer and writes the buffer to DEFIMG.map in the given folder.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using System.Security;
using NORREFEN.Common.Runtime.InteropServices;
using NORREFEN.Common.Security.Cryptography;

namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables
{
    public class DefaultFunctionBlockImage
    {
        private const string DEFAULT_FB_IMAGE_HEADER_NAME = "DEFIMG";

        private object _cacheEntry = null;
        /// <summary>
        /// Sum of the aligned sizes of the cache entry and every connector entry; Save allocates
        /// exactly this many bytes.
        /// </summary>
        private int _total_byte_len = 0;

        public object CacheEntries
        {
            get
            {
                return _cacheEntry;
            }
            set
            {
                // The old value's size is taken off before the new one is added, so replacing the
                // entry or setting it to null keeps the total matching what Save writes.
                if (_cacheEntry != null)
                    _total_byte_len -= GetAlignedSize(_cacheEntry);
                _cacheEntry = value;
                if (_cacheEntry != null)
                    _total_byte_len += GetAlignedSize(_cacheEntry);
            }
        }

        private ObservableCollection<object> _connectorEntries;

        public ObservableCollection<object> ConnectorEntries { get { return _connectorEntries; } }

        public DefaultFunctionBlockImage()
        {
            _connectorEntries = new ObservableCollection<object>();
            // Subscribing in the constructor means every later change to ConnectorEntries updates
            // _total_byte_len.
            _connectorEntries.CollectionChanged += CollectionChanged;
        }

        private static Int32 GetAlignedSize(Object obj)
        {
            // Marshal.SizeOf of the object, passed through CalculateSizeAccordingAlignment with
            // the same PackingSize.Size4 that Save gives to ToBytes.
            return MarshalExtensions.CalculateSizeAccordingAlignment(Marshal.SizeOf(obj), PackingSize.Size4);
        }

        public Boolean Save(String outputFolderName, out String errorMessage, out UInt32 checksum)
        {
            // Each ToBytes result must fit in the space counted for it, or a later BlockCopy runs
            // past the buffer end and throws ArgumentException; with no entries the buffer is
            // empty and a zero-length file is written.
            Byte[] data = new Byte[_total_byte_len];
            String filename = Path.Combine(outputFolderName, DEFAULT_FB_IMAGE_HEADER_NAME + ".map");
            Int32 index = 0;

            // data.
            if (_cacheEntry != null)
            {
                // Serialization runs before the try block, so an exception from ToBytes leaves the
                // method instead of being reported through errorMessage.
                Byte[] t_data = _cacheEntry.ToBytes(false, PackingSize.Size4);
                Buffer.BlockCopy(t_data, 0, data, index, t_data.Length);
                index += t_data.Length;
            }
            foreach (Object connectorEntry in _connectorEntries)
            {
                Byte[] t_data = connectorEntry.ToBytes(false, PackingSize.Size4);
                Buffer.BlockCopy(t_data, 0, data, index, t_data.Length);
                index += t_data.Length;
            }

            // calculate checksum
            errorMessage = null;
            // The checksum is set before writing, so it is filled in even when the write fails and
            // false is returned.
            checksum = (UInt32)CRC32.Calculate(data, 0, data.Length);

            // save.
            try
            {
                File.WriteAllBytes(filename, data);
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }

            return true;
        }

        private void CollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (Object obj in e.NewItems)
                        _total_byte_len += GetAlignedSize(obj);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (Object obj in e.OldItems)
                        _total_byte_len -= GetAlignedSize(obj);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    foreach (Object obj in e.OldItems)
                        _total_byte_len -= GetAlignedSize(obj);
                    foreach (Object obj in e.NewItems)
                        _total_byte_len += GetAlignedSize(obj);
                    break;
                // Reordering does not change the total size.
                case NotifyCollectionChangedAction.Move:
                    // do nothing
                    break;
                // Clear raises Reset without listing the removed items, so the total is rebuilt
                // from the cache entry alone, which is not part of the collection.
                case NotifyCollectionChangedAction.Reset:
                    _total_byte_len = 0;
                    if (_cacheEntry != null)
                        _total_byte_len += GetAlignedSize(_cacheEntry);
                    break;
            }
        }
    }
}
