/*
 * Carries one received datagram's payload and the sender's endpoint as event data; both are fixed
 * at construction and exposed read-only.
 */
namespace NORREFEN.Common.Net
{
    using System;
    using System.Net;

    public class DatagramReceivedEventArgs : EventArgs
    {
        #region Fields

        private byte[] data;

        private IPEndPoint remoteEndPoint;

        #endregion

        /// <summary>
        /// Keeps the array reference it is given, so later changes to the caller's array show
        /// through Data; null arguments are accepted as they are.
        /// </summary>
        public DatagramReceivedEventArgs(byte[] data, IPEndPoint remoteEndPoint)
        {
            this.data = data;
            this.remoteEndPoint = remoteEndPoint;
        }

        #region Public Properties

        public byte[] Data
        {
            get
            {
                return this.data;
            }
        }

        public IPEndPoint RemoteEndPoint
        {
            get
            {
                return this.remoteEndPoint;
            }
        }

        #endregion
    }

}
