/*
 * Opens the web portal form under Mono Windows Forms and checks that its ribbon buttons drive the
 * browser, and that without a licence only a notice is shown. The constructor starts an
 * HttpListener on a free loopback port, with a background thread that records and answers each
 * requested path; Dispose closes it and clears the licence flag. Static settings of the form are
 * set by reflection. Ribbon buttons are found by caption in nested tool strips and clicked, and
 * the browser's protected change handlers are invoked directly. RecordingEngine, placed behind the
 * WebBrowser by reflection, turns navigation calls into a list of strings and page requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.WebPortal;
using Xunit;

namespace NORREFEN.Tests.WebPortal
{
    /// <summary>
    /// The portal window under Xvfb. Mono's WebBrowser has no rendering engine (it holds a "null browser" that
    /// does nothing), so the test puts a recording engine in its place: each command is clicked on the ribbon
    /// and followed to the engine call that System.Windows.Forms.WebBrowser makes; the recording engine asks
    /// the test's loopback server for every page it is told to go to.
    /// </summary>
    public class FrmWebPortalTests : IDisposable
    {
        private readonly HttpListener server = new HttpListener();
        /// <summary>
        /// Paths requested so far, in order; written by the Serve thread and read by the test, so
        /// both sides lock it.
        /// </summary>
        private readonly List<string> served = new List<string>();
        private readonly string baseUrl;

        public FrmWebPortalTests()
        {
            // Port 0 lets the system pick a free port, which is read back and released so
            // HttpListener can bind it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // An HttpListener prefix must end with a slash.
            baseUrl = "http://127.0.0.1:" + port + "/";
            server.Prefixes.Add(baseUrl);
            server.Start();
            // A background thread, so a blocked GetContext does not keep the process alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            // Statics outlive this instance, so the licence flag set by the first test is cleared
            // for the licence test, which expects it off.
            SetStatic("LicenseToUsePlugin", false);
            // Closing the listener makes the blocked GetContext in Serve throw, which ends that
            // thread.
            server.Close();
        }

        [Fact]
        public void TheCommandsReachTheBrowser()
        {
            // Set before the form is built, so they are in place whenever the form reads them.
            SetStatic("LicenseToUsePlugin", true);
            SetStatic("UrlPortal", baseUrl + "portal.html");
            SetStatic("UrlHomepage", baseUrl + "index.html");

            using (FrmWebPortal form = new FrmWebPortal())
            {
                form.Show();
                Application.DoEvents();
                Assert.True(form.Visible);

                // The browser is a private field of the form, reached by reflection so its engine
                // can be swapped before any button is clicked.
                WebBrowser browser = (WebBrowser)typeof(FrmWebPortal).GetField("wbBrowser", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                RecordingEngine engine = RecordingEngine.Install(browser);

                // Each click ends in a Go call whose page download finishes before the click
                // returns, so the served list is complete when the asserts run.
                Click(form, "Webportal");
                Click(form, "Home");
                Assert.Equal(new[] { "Go " + baseUrl + "portal.html", "Go " + baseUrl + "index.html" }, engine.Calls);
                // Locked because the Serve thread writes the list.
                lock (served)
                    Assert.Equal(new[] { "/portal.html", "/index.html" }, served);

                // Back and Forward stay disabled until the browser reports that it can go there.
                Assert.False(Find(form, "Return").Enabled);
                Assert.False(Find(form, "Forward").Enabled);
                // Invokes the browser's protected handler as a real engine would on a history
                // change; after two Go calls the engine's index is 1, so CanGoBack answers true.
                Raise(browser, "OnCanGoBackChanged");
                Assert.True(Find(form, "Return").Enabled);
                // Back moves the index to 0, so CanGoBack is now false and CanGoForward true; the
                // asserts expect the ribbon to follow both after the one event raised next.
                Click(form, "Return");
                Raise(browser, "OnCanGoForwardChanged");
                Assert.False(Find(form, "Return").Enabled);
                Assert.True(Find(form, "Forward").Enabled);
                Click(form, "Forward");
                Click(form, "btnRefresh");
                Click(form, "btnStop");
                // Skip(2) drops the two Go entries from the first clicks.
                Assert.Equal(new[] { "Back", "Forward", "Reload", "Stop" }, engine.Calls.Skip(2));

                // Print asks the browser for its print preview, which Mono's WebBrowser does not implement.
                NotImplementedException print = Assert.Throws<NotImplementedException>(() => Click(form, "Print"));
                // TargetSite shows the exception came from WebBrowser.ShowPrintPreviewDialog and
                // not from the form's own code.
                Assert.Equal("ShowPrintPreviewDialog", print.TargetSite.Name);
                Assert.Equal(typeof(WebBrowser), print.TargetSite.DeclaringType);
            }
        }

        [Fact]
        public void WithoutTheLicenceTheFormOnlyShowsTheNotice()
        {
            // Set in the timer's tick and read after the constructor returns.
            string notice = null;
            // A Windows Forms timer ticks on the UI thread while messages are pumped, so it can
            // reach the notice box shown during the form's constructor and use its controls.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            int ticks = 0;
            timer.Tick += (sender, e) =>
            {
                FrmMessageBox box = Application.OpenForms.OfType<FrmMessageBox>().FirstOrDefault();
                if (box == null || !box.Visible)
                {
                    // Polls every 100 ms; after 100 ticks without a visible box, about ten
                    // seconds, the timer stops and notice stays null.
                    if (++ticks > 100)
                        timer.Stop();
                    return;
                }
                timer.Stop();
                // The first label holds the notice text; clicking the single button in the box's
                // flow panel closes it, so the constructor can go on.
                notice = box.Controls.OfType<Label>().First().Text;
                box.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single().PerformClick();
            };
            timer.Start();

            using (FrmWebPortal form = new FrmWebPortal())
            {
                // The constructor has returned, so the box was handled; the timer is disposed
                // before the asserts.
                timer.Dispose();
                Assert.Equal("There is no license to use the web portal plugin.", notice);
                Assert.Equal("Webportal", form.Text);
                // Without the licence the form is left with no child controls at all.
                Assert.Empty(form.Controls);
            }
        }

        private void Serve()
        {
            // Loops until the listener is closed; GetContext blocks until a request comes.
            while (server.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = server.GetContext();
                }
                catch (Exception)
                {
                    // GetContext throws once Dispose closes the listener, which ends the thread.
                    return;
                }
                // The path is recorded before the response is closed, so a client that has read
                // the page finds it already listed.
                lock (served)
                    served.Add(context.Request.Url.AbsolutePath);
                // Each page just echoes its own path.
                byte[] page = Encoding.UTF8.GetBytes("<html><body>" + context.Request.Url.AbsolutePath + "</body></html>");
                context.Response.ContentType = "text/html";
                context.Response.OutputStream.Write(page, 0, page.Length);
                context.Response.Close();
            }
        }

        private static void SetStatic(string property, object value)
        {
            // The property is public but its setter is not, so GetSetMethod(true) is asked for a
            // non-public setter.
            typeof(FrmWebPortal).GetProperty(property, BindingFlags.Static | BindingFlags.Public).GetSetMethod(true).Invoke(null, new[] { value });
        }

        private static void Raise(WebBrowser browser, string method)
        {
            // Calls the protected On... method with empty args, which raises the matching event as
            // the engine would.
            typeof(WebBrowser).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(browser, new object[] { EventArgs.Empty });
        }

        private static ToolStripItem Find(Control parent, string caption)
        {
            // Depth-first over all controls: ribbon tool strips, but not menu strips, are searched
            // for a button with exactly this Text before their children are searched; the first
            // match wins and null means none.
            foreach (Control child in parent.Controls)
            {
                ToolStrip strip = child as ToolStrip;
                if (strip != null && !(strip is MenuStrip))
                {
                    ToolStripItem item = strip.Items.OfType<ToolStripButton>().FirstOrDefault(i => i.Text == caption);
                    if (item != null)
                        return item;
                }
                ToolStripItem found = Find(child, caption);
                if (found != null)
                    return found;
            }
            return null;
        }

        private static void Click(Control form, string caption)
        {
            ToolStripItem item = Find(form, caption);
            // Fails with the caption in the message, not a NullReferenceException, when no button
            // carries it.
            Assert.True(item != null, "no ribbon button " + caption);
            item.PerformClick();
        }

        /// <summary>
        /// Takes the place of the rendering engine behind Mono's WebBrowser (Mono.WebBrowser.IWebBrowser): it
        /// records the navigation calls, keeps the history and requests each page it is sent to.
        /// </summary>
        private sealed class RecordingEngine : RealProxy
        {
            /// <summary>
            /// Navigation calls in order, such as "Go " plus the url, "Back" or "Reload".
            /// </summary>
            public readonly List<string> Calls = new List<string>();
            private readonly List<string> history = new List<string>();
            private readonly object navigation;
            /// <summary>
            /// Index of the current page in history, -1 before the first Go.
            /// </summary>
            private int current = -1;

            private RecordingEngine(Type engineType, Type navigationType) : base(engineType)
            {
                // The navigation object the engine hands out is a second proxy that routes its
                // calls back to Navigate, so both share Calls and history.
                navigation = new NavigationProxy(this, navigationType).GetTransparentProxy();
            }

            public static RecordingEngine Install(WebBrowser browser)
            {
                // The engine property and its backing field sit on WebBrowser's base class; the
                // property's type is the interface to proxy, and its Navigation property gives the
                // second interface.
                Type browserBase = typeof(WebBrowser).BaseType;
                Type engineType = browserBase.GetProperty("WebHost", BindingFlags.Instance | BindingFlags.NonPublic).PropertyType;
                RecordingEngine engine = new RecordingEngine(engineType, engineType.GetProperty("Navigation").PropertyType);
                // Replaces the browser's engine with the proxy, so later navigation reaches this
                // recorder.
                browserBase.GetField("webHost", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(browser, engine.GetTransparentProxy());
                return engine;
            }

            public override IMessage Invoke(IMessage message)
            {
                IMethodCallMessage call = (IMethodCallMessage)message;
                MethodInfo method = (MethodInfo)call.MethodBase;
                // Every engine call returns the default of its return type, except get_Navigation,
                // which returns the navigation proxy.
                object result = method.Name == "get_Navigation" ? navigation : DefaultOf(method.ReturnType);
                // No out arguments are returned; the call's context goes back with the result.
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }

            private object Navigate(IMethodCallMessage call)
            {
                switch (call.MethodName)
                {
                    case "Go":
                        string url = (string)call.InArgs[0];
                        Calls.Add("Go " + url);
                        // A new page drops any forward history: with history [a, b] and index 0
                        // after Back, Go c removes b, giving [a, c] with index 1.
                        history.RemoveRange(current + 1, history.Count - current - 1);
                        history.Add(url);
                        current++;
                        // The page is fetched synchronously, so the test server has recorded the
                        // path when Go returns.
                        using (WebClient client = new WebClient())
                            client.DownloadString(url);
                        return null;
                    case "Back":
                        Calls.Add("Back");
                        current--;
                        // Back and Forward only move the index and report success.
                        return true;
                    case "Forward":
                        Calls.Add("Forward");
                        current++;
                        return true;
                    case "Reload":
                    case "Stop":
                        Calls.Add(call.MethodName);
                        return null;
                    case "get_CanGoBack":
                        // Back is possible from index 1 on; forward while a later page is held,
                        // e.g. index 0 of 2 pages.
                        return current > 0;
                    case "get_CanGoForward":
                        return current < history.Count - 1;
                    default:
                        return DefaultOf(((MethodInfo)call.MethodBase).ReturnType);
                }
            }

            private static object DefaultOf(Type type)
            {
                // Value types get a zeroed instance such as false or 0; reference types and void
                // get null.
                return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
            }

            private sealed class NavigationProxy : RealProxy
            {
                private readonly RecordingEngine engine;

                public NavigationProxy(RecordingEngine engine, Type navigationType) : base(navigationType)
                {
                    this.engine = engine;
                }

                /// <summary>
                /// Forwards each navigation call to the owning engine's Navigate and wraps its
                /// result in a ReturnMessage.
                /// </summary>
                public override IMessage Invoke(IMessage message)
                {
                    IMethodCallMessage call = (IMethodCallMessage)message;
                    return new ReturnMessage(engine.Navigate(call), null, 0, call.LogicalCallContext, call);
                }
            }
        }
    }
}
