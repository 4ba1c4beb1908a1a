/*
 * Checks CommunicationState, which watches keep-alive STRING_TYPE events. Their connection is a
 * group, ConnectionString.Separator and the type, and their value is a node ID. Initialize takes
 * "group:node", "|" between several nodes and ";" between groups. The tests cover StateChanged
 * going online and then offline after silence, InitializedPartner for each node, a blank setting
 * ending the observation, and the filtering of wrong nodes, wrong groups and wrong types, with the
 * group matched regardless of case.
 */
using System.Collections.Generic;
using System.Threading;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.ScreenViewer;
using Xunit;

namespace NORREFEN.Tests.ScreenDesigner
{
    public class CommunicationStateTests
    {
        [Fact]
        public void PartnerGoesOfflineAfterTheSilentTicksAndOnlineAgainOnSubmit()
        {
            // The list is locked and an AutoResetEvent signals each change, because the handler
            // and the assertions may run on different threads.
            var states = new List<bool>();
            var changed = new AutoResetEvent(false);
            using (var state = new CommunicationState())
            {
                state.StateChanged += (s, online) => { lock (states) states.Add(online); changed.Set(); };
                state.Initialize("plant:7");
                // Built like the connections the state expects, for example "plant", the separator
                // and the type name.
                string connection = "plant" + ConnectionString.Separator + SelraTorEventArgsTypes.STRING_TYPE;
                state.Submit(new SelraTorEventArgs(SelraTorEventArgsTypes.STRING_TYPE, connection, "7"));

                // Online at the first tick, offline once more than eight ticks (one a second) passed in silence.
                Assert.True(changed.WaitOne(3000));
                Assert.True(changed.WaitOne(15000));
                lock (states) Assert.Equal(new[] { true, false }, states);

                // One more keep-alive brings the partner back online within 3 seconds.
                state.Submit(new SelraTorEventArgs(SelraTorEventArgsTypes.STRING_TYPE, connection, "7"));
                Assert.True(changed.WaitOne(3000));
                lock (states) Assert.Equal(new[] { true, false, true }, states);
            }
        }

        [Fact]
        public void AGroupListsSeveralNodesAndABlankValueEndsTheObservation()
        {
            var initialized = new List<int>();
            using (var state = new CommunicationState())
            {
                state.InitializedPartner += (s, partner) => initialized.Add(partner.NodeId);
                state.Initialize("plant:7|8");
                string connection = "plant" + ConnectionString.Separator + SelraTorEventArgsTypes.STRING_TYPE;
                state.Submit(new SelraTorEventArgs(SelraTorEventArgsTypes.STRING_TYPE, connection, "7"));
                state.Submit(new SelraTorEventArgs(SelraTorEventArgsTypes.STRING_TYPE, connection, "8"));
                // Asserted right after the Submit calls, without waiting, so InitializedPartner
                // has to be raised during Submit.
                Assert.Equal(new[] { 7, 8 }, initialized);

                // A blank value leaves the state inactive.
                state.Initialize(" ");
                Assert.False(state.Active);
            }
        }

        [Fact]
        public void SubmitCountsOnlyTheConfiguredGroupAndNode()
        {
            var waiting = new List<CommunicationPartner[]>();
            var initialized = new List<CommunicationPartner>();
            using (var state = new CommunicationState())
            {
                state.WaitingFor += (s, partners) => waiting.Add(partners);
                state.InitializedPartner += (s, partner) => initialized.Add(partner);
                // Two groups, plant with node 7 and hall with node 3.
                state.Initialize("plant:7;hall:3");
                string type = ConnectionString.Separator + SelraTorEventArgsTypes.STRING_TYPE.ToString();

                state.Submit(new SelraTorEventArgs(SelraTorEventArgsTypes.STRING_TYPE, "plant" + type, "3"));   // wrong node
                state.Submit(new SelraTorEventArgs(SelraTorEventArgsTypes.STRING_TYPE, "other" + type, "7"));   // wrong group
                // The right group and node with a type other than STRING_TYPE is still ignored.
                state.Submit(new SelraTorEventArgs(SelraTorEventArgsTypes.Input, "plant" + type, "7"));         // not a keep-alive
                Assert.Empty(initialized);
                // Every WaitingFor raised so far still lists both partners.
                Assert.All(waiting, partners => Assert.Equal(2, partners.Length));

                // "PLANT" matches the configured "plant", so the group comparison ignores case.
                state.Submit(new SelraTorEventArgs(SelraTorEventArgsTypes.STRING_TYPE, "PLANT" + type, "7"));
                var partner = Assert.Single(initialized);
                Assert.Equal(7, partner.NodeId);
                // After node 7 is initialized, the latest WaitingFor lists only the hall partner.
                Assert.Equal("hall", Assert.Single(waiting[waiting.Count - 1]).CommunicationGroup);
            }
        }
    }
}
