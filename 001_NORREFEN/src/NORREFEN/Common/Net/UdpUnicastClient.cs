/*
 * Wraps a UdpClient that sends unicast datagrams and raises DatagramReceived for each datagram
 * that comes back. The first Send starts a background receive loop on the thread pool, and the
 * loop runs until a dispose flag is set or the token is cancelled. The lock on disposeLock keeps
 * starting the loop and Dispose's cancel-and-wait from interleaving.
 */
namespace NORREFEN.Common.Net
{
	using System;
	using System.Net;
	using System.Net.Sockets;
	using System.Threading;
	using System.Threading.Tasks;

	public sealed class UdpUnicastClient : IDisposable
	{
		private UdpClient client;

		private bool isDisposing;

		private bool isDisposed;

		private Task listenTask;

		private object disposeLock = new object();

		private CancellationTokenSource cts = new CancellationTokenSource();

		public IPEndPoint LocalEndPoint
		{
			get
			{
				if (this.isDisposing || this.isDisposed)
				{
					return null;
				}
				// Before the first send, the socket has no local endpoint, so this returns null.
				if (!this.client.Client.IsBound)
				{
					return null;
				}
				return this.client.Client.LocalEndPoint as IPEndPoint;
			}
		}

		public event EventHandler<DatagramReceivedEventArgs> DatagramReceived;

		public UdpUnicastClient()
		{
			this.client = new UdpClient();
		}

		public void Dispose()
		{
			if (this.isDisposed || this.isDisposing)
			{
				return;
			}
			// The receive loop checks this flag before each receive, so it stops looping once
			// disposal has begun.
			this.isDisposing = true;
			lock (this.disposeLock)
			{
				if (this.listenTask != null)
				{
					this.cts.Cancel();
					// Cancelling makes the loop's token wait throw OperationCanceledException, so
					// this wait returns once the loop exits.
					this.listenTask.Wait();
					this.listenTask = null;
				}
			}
			this.client.Close();
			this.client = null;
			this.cts.Dispose();
			this.cts = null;
			this.isDisposed = true;
			this.isDisposing = false;
		}

		public async Task Send(byte[] data, IPEndPoint remoteEndPoint)
		{
			if (data == null)
			{
				throw new ArgumentNullException("");
			}
			if (this.isDisposing || this.isDisposed)
			{
				return;
			}
			await this.client.SendAsync(data, data.Length, remoteEndPoint);
			// Listening starts only after a send, because the first send binds the client's
			// socket.
			this.StartListen();
		}

		private async Task ListenAsync()
		{
			while (!this.isDisposing && !this.isDisposed)
			{
				// Any exception other than the three caught below is ignored, and the loop
				// receives again.
				try
				{
					var receiveTask = this.client.ReceiveAsync();
					// The token cancels only this wait, not the pending receive itself.
					receiveTask.Wait(this.cts.Token);
					var result = await receiveTask;
					this.RaiseDatagramReceived(result.Buffer, result.RemoteEndPoint);
				}
				catch (ObjectDisposedException)
				{
					this.OnStateChange();
					return;
				}
				catch (NullReferenceException)
				{
					this.OnStateChange();
					return;
				}
				catch (OperationCanceledException)
				{
					return;
				}
				catch
				{
				}
			}
		}

		private void StartListen()
		{
			if (this.isDisposing || this.isDisposed)
			{
				return;
			}
			lock (this.disposeLock)
			{
				if (this.listenTask == null)
				{
					this.listenTask = Task.Run(new Func<Task>(this.ListenAsync));
				}
			}
		}

		private void OnStateChange()
		{
			if (this.isDisposing || this.isDisposed)
			{
				return;
			}
			// Runs on the pool because RestartListen waits on listenTask, which is the loop
			// calling this method.
			Task.Run(new Action(this.RestartListen));
		}

		private void RestartListen()
		{
			if (this.isDisposing || this.isDisposed)
			{
				return;
			}
			lock (this.disposeLock)
			{
				if (this.listenTask != null)
				{
					this.cts.Cancel();
					this.listenTask.Wait();
				}
				this.StartListen();
			}
		}

		private void RaiseDatagramReceived(byte[] datagram, IPEndPoint sender)
		{
			// Reading the delegate into a local means the null check and the call use the same
			// delegate.
			var handler = this.DatagramReceived;
			if (handler != null)
			{
				handler(this, new DatagramReceivedEventArgs(datagram, sender));
			}
		}
	}
}
