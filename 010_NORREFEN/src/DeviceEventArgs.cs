/*
 * Carries a discovered device and a success flag to event handlers; the device can be replaced
 * afterwards, but the flag cannot.
 */
using System;

internal class DeviceEventArgs : EventArgs {
	public DiscoveredDevice Device {
		get { return this.m_Device; }
		set { this.m_Device = value; }
	}
	public Boolean Success {
		get { return this.m_Success; }
	}

	public DeviceEventArgs( DiscoveredDevice device, Boolean success ) {
		this.m_Device = device;
		this.m_Success = success;
	}

	private DiscoveredDevice m_Device;
	private Boolean m_Success;
}
