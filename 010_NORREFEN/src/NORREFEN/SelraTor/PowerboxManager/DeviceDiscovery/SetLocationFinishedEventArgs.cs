/*
 * Event data naming the device a set-location operation concerned and whether it succeeded; the
 * device can be replaced later, but the outcome is fixed at construction.
 */
using System;

namespace NORREFEN.SelraTor.PowerboxManager.DeviceDiscovery
{
    class SetLocationFinishedEventArgs: EventArgs
    {
        private DiscoveredDevice mDevice;
        private bool mSuccess;

        public DiscoveredDevice Device
        {
            get { return mDevice; }
            set { mDevice = value; }
        }

        public bool Success => mSuccess;

        public SetLocationFinishedEventArgs(DiscoveredDevice device, bool success)
        {
            mDevice = device;
            mSuccess = success;
        }
    }

}
