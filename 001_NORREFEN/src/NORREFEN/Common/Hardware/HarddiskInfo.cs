/*
 * Wraps a DriveInfo and exposes its name, free space, total size and a usage percentage derived
 * from those two. Each property reads the drive again when called. Dispose only drops the
 * reference, so reading a property afterwards throws.
 */
using System;
using System.IO;

namespace NORREFEN.Common.Hardware
{
    /// <summary>
    /// Summarizes information about a harddisk.
    /// </summary>
    public sealed class HarddiskInfo : IDisposable
    {
        DriveInfo driveInfo;


        public HarddiskInfo(DriveInfo driveInfo)
        {
            this.driveInfo = driveInfo ?? throw new ArgumentNullException("driveInfo");
        }

        #region Properties

        public long FreeSpace { get { return driveInfo.TotalFreeSpace; } }

        public string Name { get { return driveInfo.Name; } }

        public long TotalSize { get { return driveInfo.TotalSize; } }

        /// <summary>
        /// Gives the used share in percent, for example 250 free of 1000 total gives 100 - 25 = 75.
        /// </summary>
        public float Usage { get { return 100f - ((100f * this.FreeSpace) / this.TotalSize); } }

        #endregion

        #region Interface Implementations

        public override string ToString()
        {
            return this.Name;
        }

        #endregion

        #region Implementations of Interfaces

        public void Dispose()
        {
            this.driveInfo = null;

            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
