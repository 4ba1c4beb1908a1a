using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using NORREFEN.Data.VCCCommunication;
using NORREFEN.SelraTor.PowerboxManager.Properties;

namespace NORREFEN.SelraTor.PowerboxManager.DeviceDiscovery;

class Discover : IDisposable
{
	#region Constants

	private const int DEV_DIS_SEND_INTERVAL = 500;
	private const int DEV_DIS_DURATION = 1000;	//!Miliseconds! 1 second max.
	private const int SEND_START_DELAY = 10;	//!Miliseconds! Wait time between sends on the various client objects

	private const int SET_LOC_RESPONSE_TIMEOUT = 1000;

	#endregion
	
	#region Fields

	// Group and port come from the settings (defaults 230.1.2.3 and 9840).
	private static readonly IPAddress DISCOVERYGROUP = IPAddress.Parse(Settings.Default.DiscoveryGroup);

	private IPEndPoint deviceDetectionServer = new IPEndPoint(DISCOVERYGROUP, Settings.Default.DiscoveryPort);

	private Thread discoveryThread;
	private Thread setLocationThread;

	private bool _discovering;
	private bool _settingLocation;

	#endregion

	#region Properties

	public bool Discovering
	{
		get { return _discovering; }
	}

	public bool SettingLocation
	{
		get { return _settingLocation; }
	}

	#endregion

	#region Events

	private EventHandler<DiscoveryFinishedEventArgs> _DiscoveryFinished;

	public event EventHandler<DiscoveryFinishedEventArgs> DiscoveryFinished
	{
		add
		{
			EventHandler<DiscoveryFinishedEventArgs> oldHandler;
			EventHandler<DiscoveryFinishedEventArgs> assumedHandler = this._DiscoveryFinished;

			do
			{
				oldHandler = assumedHandler;
				EventHandler<DiscoveryFinishedEventArgs> newHandler = (EventHandler<DiscoveryFinishedEventArgs>)Delegate.Combine(oldHandler, value);
				assumedHandler = Interlocked.CompareExchange(ref this._DiscoveryFinished, newHandler, oldHandler);

			} while (assumedHandler != oldHandler);
		}
		remove
		{
			EventHandler<DiscoveryFinishedEventArgs> oldHandler;
			EventHandler<DiscoveryFinishedEventArgs> assumedHandler = this._DiscoveryFinished;

			do
			{
				oldHandler = assumedHandler;
				EventHandler<DiscoveryFinishedEventArgs> newHandler = (EventHandler<DiscoveryFinishedEventArgs>)Delegate.Remove(oldHandler, value);
				assumedHandler = Interlocked.CompareExchange(ref this._DiscoveryFinished, newHandler, oldHandler);

			} while (assumedHandler != oldHandler);
		}
	}

	private void OnDiscoveryFinished(List<DiscoveredDevice> discoveredDevices)
	{
		// The field is read twice, so a handler removed on another thread between the check and
		// the call may leave it null.
		if (_DiscoveryFinished != null)
		{
			_DiscoveryFinished(this, new DiscoveryFinishedEventArgs(discoveredDevices));
		}
	}
	
	private EventHandler<SetLocationFinishedEventArgs> _SetLocationFinished;
	
	public event EventHandler<SetLocationFinishedEventArgs> SetLocationFinished
	{
		add
		{
			EventHandler<SetLocationFinishedEventArgs> oldHandler;
			EventHandler<SetLocationFinishedEventArgs> assumedHandler = this._SetLocationFinished;

			do
			{
				oldHandler = assumedHandler;
				EventHandler<SetLocationFinishedEventArgs> newHandler = (EventHandler<SetLocationFinishedEventArgs>)Delegate.Combine(oldHandler, value);
				assumedHandler = Interlocked.CompareExchange(ref this._SetLocationFinished, newHandler, oldHandler);

			} while (assumedHandler != oldHandler);
		}
		remove
		{
			EventHandler<SetLocationFinishedEventArgs> oldHandler;
			EventHandler<SetLocationFinishedEventArgs> assumedHandler = this._SetLocationFinished;

			do
			{
				oldHandler = assumedHandler;
				EventHandler<SetLocationFinishedEventArgs> newHandler = (EventHandler<SetLocationFinishedEventArgs>)Delegate.Remove(oldHandler, value);
				assumedHandler = Interlocked.CompareExchange(ref this._SetLocationFinished, newHandler, oldHandler);

			} while (assumedHandler != oldHandler);
		}
	}

	private void OnSetLocationFinished(DiscoveredDevice device, bool success)
	{
		if (_SetLocationFinished != null)
		{
			_SetLocationFinished(this, new SetLocationFinishedEventArgs(device, success));
		}
	}


	#endregion

	#region Methods

	/// <summary>
	/// Aborts any running worker, and in that case neither finished event is raised.
	/// </summary>
	public void Dispose()
	{
		if (discoveryThread != null)
		{
			discoveryThread.Abort();
			discoveryThread = null;
		}
		if (setLocationThread != null)
		{
			setLocationThread.Abort();
			setLocationThread = null;
		}
	}

	public void StartDiscovery()
	{
		//Already discovering or at the moment als trying to set the location
		if (_discovering || _settingLocation)
			return;

		_discovering = true;

		discoveryThread = new Thread(HandleDiscovery);
		discoveryThread.Name = "DiscoveryThread";
		try
		{
			discoveryThread.Start();
		}
		catch (ThreadStartException tex)
		{
			// A ThreadStartException that wraps a ThreadAbortException is swallowed here, so a
			// thread aborted while starting does not raise an error in the caller.
			if (!(tex.InnerException is ThreadAbortException))
			{
				throw;
			}
		}
		
	}

	public void AbortDiscovery()
	{
		if (!_discovering)
			return;

		if (discoveryThread != null)
		{
			discoveryThread.Abort();
			discoveryThread = null;
		}

		_discovering = false;
	}

	private void HandleDiscovery()
	{
		List<UdpClient> sendClients;

		InitializeSendClients(out sendClients);

		//Create telegram
		byte[] telegramData;
		{
			Telegram telegram = new Telegram();

			telegram.Header.Command = Commands.Get;
			telegram.Header.DeviceType = DeviceTypes.All;

			telegramData = telegram.GetBytes();
		}

		List<DiscoveredDevice> discoveredDevices = new List<DiscoveredDevice>();

		//Loop for the max waiting time
		var sw = Stopwatch.StartNew();

		// Sends the request every pass and listens right after it, so one discovery run is about
		// two passes: each pass takes 10 ms plus receive time plus 500 ms, and the loop ends after
		// 1000 ms.
		while (sw.ElapsedMilliseconds < DEV_DIS_DURATION)
		{
			//Send over all available clients
			foreach (UdpClient client in sendClients)
			{
				try
				{
					client.Send(telegramData, telegramData.Length, deviceDetectionServer);
				}
				catch
				{
					//ignore errors, only send port may be missing
				}
			}

			//Sleep for a short amount of time, packages have to travel over the network
			Thread.Sleep(SEND_START_DELAY);

			//Check all available clients for a reply
			foreach (UdpClient client in sendClients)
			{
				// Only read when a datagram is waiting, so a client that got no reply this pass
				// is skipped instead of blocking in Receive.
				while (client.Available > 0)
				{
					IPEndPoint remote = null;
					Telegram currentTelegram = Telegram.Parse(client.Receive(ref remote));

					if ((currentTelegram != null) &&
						(currentTelegram.Header.Command == Commands.GetReply))
					{
						DiscoveredDevice device = new DiscoveredDevice(currentTelegram);

						// Filter already found devices.
						if(!discoveredDevices.Contains(device))
							discoveredDevices.Add(device);
					}

					//Check if there are additional telegrams waiting in the buffer
					if (client.Available <= 0)
						break;
				}
			}

			Thread.Sleep(DEV_DIS_SEND_INTERVAL);
		}
		
		sw.Stop();
		
		//Close all send clients
		foreach (UdpClient client in sendClients)
		{
			try
			{
				client.DropMulticastGroup(DISCOVERYGROUP);
			}
			catch
			{
				//Ignore errors here - Mono implementation bug?
			}
			try
			{
				client.Close();
			}
			catch
			{
				//Ignore errors here
			}
		}

		//Finish this up
		_discovering = false;

		OnDiscoveryFinished(discoveredDevices);
	}

	private void InitializeSendClients(out List<UdpClient> sendClients)
	{
		sendClients = new List<UdpClient>();

		//Create a udp client for all active network interfaces
		foreach (IPAddress ip in NetworkChangeHelper.Instance.ActiveLocalIPAddresses)
		{
			UdpClient client = new UdpClient();

			try
			{
				//For Mono Compatibility we set the multicast interface separately
				int ifaceIdx = NetworkChangeHelper.Instance.GetInterfaceIndex(ip);
				// The socket option takes the interface index in network byte order, which is why
				// it is passed through HostToNetworkOrder.
				if (ifaceIdx != -1)
				{
				    client.Client.SetSocketOption(SocketOptionLevel.IP,
				        SocketOptionName.MulticastInterface,
				        IPAddress.HostToNetworkOrder(ifaceIdx));
				}
				else
				{
					Trace.TraceError("[InitializeSendClient] Could not match IP {0} to a network interface", ip);
				}
			}
			catch (Exception ex)
			{
				Trace.TraceError("[InitializeSendClient] Could not set multicast interface for client with IP {0}. Error: {1}", ip, ex.Message);
			}

			try
			{
				SocketError socketError = SocketError.SocketError;
				
				//Try to join the discovery address (a group; a plain address set in the settings is not joined)
				for (int nTry = 0; nTry <= 5 && (DISCOVERYGROUP.GetAddressBytes()[0] & 0xF0) == 0xE0; nTry++)
				{
					//Wait before retry
					Thread.Sleep(nTry*1000);
					if (nTry > 0)
					{
						Trace.TraceWarning("[InitializeSendClient] Retry No." + nTry);
					}

					socketError = SocketError.Success;

					try
					{
						client.JoinMulticastGroup(DISCOVERYGROUP, ip);
					}
					catch (SocketException sockEx)
					{
						socketError = sockEx.SocketErrorCode;
					}

					if (socketError == SocketError.Success)
					{
						Trace.TraceInformation("Successfully announced multicast group memebership on " + ip);
						break;
					}

					Trace.TraceError("[InitializeSendClient] Could not announce multicast group membership for client with IP {0}. Error: {1}", ip, socketError.ToString());
				}
			}
			catch (Exception ex)
			{
				Trace.TraceError("[InitializeSendClient] Could not announce multicast group membership for client with IP {0}. Error: {1}", ip, ex.Message);
			}
			
			//Add the (valid) client
			sendClients.Add(client);
		}
	}

	public void StartSetLocation(DiscoveredDevice device)
	{
		if (device == null)
			throw new ArgumentNullException("device");

		// The flag is set on the calling thread before the worker starts, so a second call made
		// straight after returns early.
		if (_settingLocation)
			return;
		_settingLocation = true;

		// Stopping aborts the discovery thread, so its clients are not closed and
		// DiscoveryFinished is not raised for that run.
		if (_discovering)
			AbortDiscovery();

		setLocationThread = new Thread(() => HandleLocationSet(device));
		setLocationThread.Name = "SetLocationThread";
		setLocationThread.Start();
	}

	private void HandleLocationSet(DiscoveredDevice device)
	{
		bool success = CheckForDevice(device);
		
		//Last sets a trigger for this class to be ready again, avoid raceconditions from attaining a new instance of device discovery when instance is actually busy
		_settingLocation = false;

		OnSetLocationFinished(device, success);
	}

	private bool CheckForDevice(DiscoveredDevice device)
	{
		List<UdpClient> clients;
		InitializeSendClients(out clients);

		Telegram telegram = new Telegram();
		telegram.Header.Command = Commands.Set;
		telegram.Header.DeviceType = DeviceTypes.All;
		telegram.Header.PID = device.PID;
		telegram.Header.IP = device.IP;
		telegram.Payload = new Payload();
		telegram.Payload.FNumber = device.FNumber;
		telegram.Payload.SerialNumber = device.SerialNumber;
		
		byte[] telegramData = telegram.GetBytes();

		foreach (UdpClient client in clients)
		{
			try
			{
				client.Send(telegramData, telegramData.Length, deviceDetectionServer);
			}
			catch
			{
				//ignore errors, only send port may be missing
			}
		}

		// The request is sent only once; the loop below only listens for 1000 ms.
		Thread.Sleep(SEND_START_DELAY);
		
		//Loop for the max waiting time
		var sw = Stopwatch.StartNew();
		bool success = false;

		// Receive is only called when a datagram is waiting, so the timeout is checked on every
		// pass even when nothing arrives.
		while (sw.ElapsedMilliseconds < SET_LOC_RESPONSE_TIMEOUT)
		{
			foreach (UdpClient client in clients)
			{
				while (client.Available > 0)
				{
					IPEndPoint remote = null;
					Telegram currentTelegram = Telegram.Parse(client.Receive(ref remote));

					// A reply counts only when the command, IP, PID, device type, serial number
					// and FNumber all match the chosen device.
					if ((currentTelegram != null) &&
						(currentTelegram.Header.Command == Commands.SetReply) &&
						(currentTelegram.Header.IP.Equals(device.IP)) &&
						(currentTelegram.Header.PID == device.PID) &&
						(currentTelegram.Header.DeviceType == device.DeviceType) &&
						(currentTelegram.Payload.SerialNumber == device.SerialNumber) &&
						(currentTelegram.Payload.FNumber == device.FNumber))
					{
						success = true;
						break;
					}

					//Check if there are additional telegrams waiting in the buffer
					if (client.Available <= 0)
						break;
				}

				if (success)
					break;
			}

			if (success)
				break;
		}

		sw.Stop();
	    
		//Close all send clients
		foreach (UdpClient client in clients)
		{
			try
			{
				client.DropMulticastGroup(DISCOVERYGROUP);
			}
			catch
			{
				//Ignore errors here - Mono implementation bug?
			}
			
			try
			{
				client.Close();
			}
			catch
			{
				//Ignore errors here
			}
		}

		return success;
	}

	#endregion
}
