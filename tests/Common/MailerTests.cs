/*
 * Tests Mailer against an SMTP listener running in the test process on loopback. The tests check
 * that a queued mail arrives with its envelope, headers and body. They check that a temporary
 * refusal leads to a second connection after the mailer's error pause. They also check that
 * missing recipients, subject or body make Send return false. The listener serves one client at a
 * time on a background thread, records lines into Received, and sets Delivered once a message body
 * has been accepted.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using NORREFEN.Common.Net.Mail;
using Xunit;

namespace NORREFEN.Tests.Common
{
    public class MailerTests
    {
        /// <summary>
        /// An SMTP listener on loopback that keeps what the clients send. With refuseFirst the
        /// first connection is turned away at MAIL FROM with a temporary error.
        /// </summary>
        private sealed class LoopbackSmtpListener : IDisposable
        {
            /// <summary>
            /// Port 0 lets the operating system choose a free port; Port reads the chosen one back
            /// after Start.
            /// </summary>
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            private readonly bool refuseFirst;
            public readonly StringBuilder Received = new StringBuilder();
            public readonly ManualResetEventSlim Delivered = new ManualResetEventSlim();
            /// <summary>
            /// Counted only when refuseFirst is true, because the &amp;&amp; in Serve skips the
            /// increment otherwise; without refuseFirst it stays 0.
            /// </summary>
            public int Connections;

            public LoopbackSmtpListener(bool refuseFirst = false)
            {
                this.refuseFirst = refuseFirst;
                listener.Start();
                // A background thread does not keep the test process alive after the tests finish.
                new Thread(Serve) { IsBackground = true }.Start();
            }

            public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

            private void Serve()
            {
                // Dispose stops the listener, which makes a pending AcceptTcpClient throw. The
                // empty catch turns that into the end of the thread.
                try
                {
                    // Delivered is checked only between connections, so the loop keeps accepting
                    // clients until one has completed DATA; a refused first client is followed by
                    // the retry.
                    while (!Delivered.IsSet)
                    {
                        using (var client = listener.AcceptTcpClient())
                        using (var stream = client.GetStream())
                        using (var reader = new StreamReader(stream, Encoding.ASCII))
                        using (var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
                        {
                            // With refuseFirst, only the first connection, counted as 1, is
                            // refused.
                            var refuse = refuseFirst && Interlocked.Increment(ref Connections) == 1;
                            writer.WriteLine("220 localhost");
                            string line;
                            // Any command not handled by a branch below, such as MAIL FROM or RCPT
                            // TO, is recorded in Received and answered with 250. A refused MAIL is
                            // not recorded.
                            while ((line = reader.ReadLine()) != null)
                            {
                                var command = line.ToUpperInvariant();
                                if (command.StartsWith("EHLO") || command.StartsWith("HELO"))
                                    writer.WriteLine("250 localhost");
                                else if (command.StartsWith("MAIL") && refuse)
                                    writer.WriteLine("451 try again later");
                                else if (command.StartsWith("DATA"))
                                {
                                    writer.WriteLine("354 go ahead");
                                    // SMTP ends the message body with a line holding only ".";
                                    // every line before it, headers included, goes into Received.
                                    while ((line = reader.ReadLine()) != null && line != ".")
                                        Received.AppendLine(line);
                                    writer.WriteLine("250 queued");
                                    // Set after the 250 reply, which releases the tests waiting on
                                    // Delivered.
                                    Delivered.Set();
                                }
                                else if (command.StartsWith("QUIT"))
                                {
                                    writer.WriteLine("221 bye");
                                    break;
                                }
                                else
                                {
                                    Received.AppendLine(line);
                                    writer.WriteLine("250 ok");
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            public void Dispose()
            {
                listener.Stop();
            }
        }

        /// <summary>
        /// Points the mailer at the loopback listener with no user name, no SSL and a single
        /// recipient.
        /// </summary>
        private static MailerConfiguration LoopbackConfiguration(int port)
        {
            return new MailerConfiguration
            {
                SmtpHost = "127.0.0.1",
                SmtpPort = port,
                SmtpUserName = null,
                EnableSsl = false,
                AddressFromMail = "sender@example.test",
                AddressesToMail = new StringCollection { "operator@example.test" }
            };
        }

        [Fact]
        public void QueuedMailIsDeliveredToTheSmtpListener()
        {
            using (var server = new LoopbackSmtpListener())
            {
                var mailer = new Mailer(LoopbackConfiguration(server.Port));
                // Send returns true once the mail is accepted into the queue; delivery happens
                // separately.
                Assert.True(mailer.Send("Pump report", "Pressure out of range"));
                // Dispose sends what is still queued before it returns.
                mailer.Dispose();

                Assert.True(server.Delivered.Wait(TimeSpan.FromSeconds(10)));
                var received = server.Received.ToString();
                Assert.Contains("RCPT TO:<operator@example.test>", received);
                Assert.Contains("MAIL FROM:<sender@example.test>", received);
                Assert.Contains("Subject: Pump report", received);
                Assert.Contains("Pressure out of range", received);
            }
        }

        [Fact]
        public void RefusedMailStaysQueuedAndIsSentAfterThePause()
        {
            using (var server = new LoopbackSmtpListener(refuseFirst: true))
            {
                // A small stopTimeErrorCase keeps the pause after the 451 refusal short enough for
                // the retry to arrive within the 10-second wait below.
                var mailer = new Mailer(LoopbackConfiguration(server.Port), stopTimeErrorCase: 200);
                Assert.True(mailer.Send("Retry", "Second attempt"));

                Assert.True(server.Delivered.Wait(TimeSpan.FromSeconds(10)));
                mailer.Dispose();
                // Two connections: the first is refused at MAIL FROM, and the second carries the
                // message.
                Assert.Equal(2, server.Connections);
                Assert.Contains("Second attempt", server.Received.ToString());
            }
        }

        [Fact]
        public void MailerWithoutRecipientsOrTextSendsNothing()
        {
            // With an empty recipient list, Send returns false even though a host and port are
            // set.
            var configuration = LoopbackConfiguration(25);
            configuration.AddressesToMail = new StringCollection();
            var idle = new Mailer(configuration);
            Assert.False(idle.Send("subject", "body"));

            using (var server = new LoopbackSmtpListener())
            {
                var mailer = new Mailer(LoopbackConfiguration(server.Port));
                // An empty subject and a null body are both refused, and Dispose leaves the queue
                // empty.
                Assert.False(mailer.Send("", "body"));
                Assert.False(mailer.Send("subject", null));
                mailer.Dispose();
                Assert.True(mailer.QueueIsEmpty);
            }
        }
    }
}
