/*
 * Builds a record of one device from a GetReply discovery telegram. It copies the type, process
 * number and IPv4 address from the header, and the part number, serial, version and EPK from the
 * payload. Equality depends only on the serial number. The static helpers settle null and
 * same-reference cases before calling Equals. DiscoveryFinishedEventArgs hands a list of these
 * devices to event handlers.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace NORREFEN.SelraTor.PowerboxManager.DeviceDiscovery;

class DiscoveredDevice : IEquatable<DiscoveredDevice>
{
	private DeviceTypes _deviceType;
	private ushort _pid;
	private IPAddress _ip;

	private string _fNumber;
	private string _serial;
	private string _version;
	private string _epk;

	public DeviceTypes DeviceType
	{
		get { return _deviceType; }
	}

	public ushort PID
	{
		get { return _pid; }
		set { _pid = value; }
	}

	public IPAddress IP
	{
		get { return _ip; }
		set
		{
			if (value == null)
				throw new ArgumentNullException("value");
			// Applies only to later assignments, because the constructor writes _ip directly
			// without this check.
			if (value.AddressFamily != AddressFamily.InterNetwork)
				throw new ArgumentException("To Discovery Client supports Ipv4 only.", "value");

			_ip = value;
		}
	}

	public string FNumber
	{
		get { return _fNumber; }
	}

	public string SerialNumber
	{
		get { return _serial; }
	}

	public string Version
	{
		get { return _version; }
	}

	public string EPK
	{
		get { return _epk; }
	}
	
	//Create device from telegram
	internal DiscoveredDevice(Telegram telegram)
	{
		if (telegram == null)
			throw new ArgumentNullException("telegram");

		// Other commands are rejected before any field is read, because the casts below expect the
		// payload to be a PayloadGetReply. Any other payload type makes them throw
		// InvalidCastException.
		if (telegram.Header.Command != Commands.GetReply)
			throw new ArgumentException("Useless telegram command type", "telegram");

		_deviceType = telegram.Header.DeviceType;
		_pid = telegram.Header.PID;
		_ip = telegram.Header.IP;
		_fNumber = telegram.Payload.FNumber;
		_serial = telegram.Payload.SerialNumber;
		_version = ((PayloadGetReply)telegram.Payload).Version;
		_epk = ((PayloadGetReply)telegram.Payload).EPK;
	}

	//Comparison tag extensions
	public static bool IsEqual(DiscoveredDevice a, DiscoveredDevice b)
	{
		// When both are null this returns true; when only one is null, the next check returns
		// false.
		if (ReferenceEquals(a, b))
			return true;

		if (((object) a == null) || ((object) b == null))
			return false;

		return a.Equals(b);
	}

	public static bool IsNotEqual(DiscoveredDevice a, DiscoveredDevice b)
	{
		return !IsEqual(a, b);
	}

	/// <summary>
	/// The hash is based on the object's identity while Equals uses the serial number, so two equal
	/// devices can have different hashes in hashed collections.
	/// </summary>
	public override int GetHashCode()
	{
		return base.GetHashCode();
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
			return false;
		
		// Any object of another type becomes null here and so compares as unequal.
		DiscoveredDevice y = obj as DiscoveredDevice;

		if (y == null)
			return false;
		
		return Equals(y);
	}

	public bool Equals(DiscoveredDevice device)
	{
		if (device == null)
			return false;

		// Compares with the culture-sensitive default, and two null serial numbers compare as
		// equal.
		return String.Compare(_serial, device._serial) == 0;
	}
}

class DiscoveryFinishedEventArgs : EventArgs
{
	private List<DiscoveredDevice> _discoveredDevices;

	public List<DiscoveredDevice> DiscoveredDevices
	{
		get { return _discoveredDevices; }
	}
	
	public DiscoveryFinishedEventArgs(List<DiscoveredDevice> discoveredDevices)
	{
		// The caller's list itself is kept, not a copy, so later changes to it show through
		// DiscoveredDevices.
		_discoveredDevices = discoveredDevices;
	}
}
