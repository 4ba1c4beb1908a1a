using System;
using System.Globalization;
using System.Threading;
using NORREFEN.SelraTor.Data;
using SelraTor.Shared.Extension;

namespace NORREFEN.SelraTor.ScreenViewer {
    /// <summary>
    /// Describes a communication partner that may be other SelraTor devices or peers in general. The <see cref="CommunicationGroup"/>
    /// and the <see cref="NodeId"/> together describe a unique peer within a system. 
    /// </summary>
    public sealed class CommunicationPartner {
        private int keepAliveThreshold;

        /// <summary>
        /// The communication group with which the <see cref="NodeId"/> is associated.
        /// </summary>
        public string CommunicationGroup { get; }

        /// <summary>
        /// The node id that describes the sender of a message.
        /// </summary>
        public int NodeId { get; }

        /// <summary>
        /// The current value of <see cref="keepAliveThreshold"/>.
        /// </summary>
        public int KeepAliveThreshold { get { return this.keepAliveThreshold; } }

        /// <summary>
        /// Determines whether the communication partner has been initialized. If the value of <see cref="Initialized"/> is <c>true</c> the keep-alive
        /// counter can be incremented. When the corresponding keep-alive message has been processed, the counter
        /// will be reset.
        /// </summary>
        public Boolean Initialized { get; private set; }

        /// <summary>
        /// Creates an instance with the specified id.
        /// </summary>
        /// <param name="communicationGroup">The communication group that represents the channel to the communication partner.</param>
        /// <param name="nodeId">The unique id of the communication partner.</param>
        public CommunicationPartner(string communicationGroup, int nodeId) {
            // A null, empty or whitespace-only group is rejected before Trim is called, so the
            // stored group is never empty.
            if (String.IsNullOrWhiteSpace(communicationGroup)) {
                throw new ArgumentException(Constants.ExceptionArgumentCommunicationGroupIsNull.Value);
            }
            this.CommunicationGroup = communicationGroup.Trim();

            // Node ids start at 1, so zero and negative values are rejected.
            if (nodeId < 1) {
                throw new ArgumentException(Constants.ExceptionArgumentCommunicationPartnerMustBeGreaterZero.Value);
            }
            this.NodeId = nodeId;
        }

        /// <summary>
        /// Gets all mandatory parameters as one key compliant to the message queue description.
        /// </summary>
        /// <param name="partner">The communication partner whose parameters to include.</param>
        /// <returns>The values of all parameter separated with '|'.</returns>
        public static String GetFormattedValue(CommunicationPartner partner) {
            // This passes partner straight to ToString, so a null partner throws.
            return partner.ToString();
        }

        public override String ToString() {
            String cluster;
            // The converted cluster id is preferred; only a null, empty or whitespace result falls
            // back to the plain node number.
            if (!String.IsNullOrWhiteSpace(cluster = Globals.ConvertClusterId(this.NodeId))) { }
            else {
                cluster = this.NodeId.ToString(CultureInfo.CurrentCulture);
            }

            // The group comes first, then the separator, then the cluster. For example, group "A"
            // and node 5 with no cluster id give "A" + separator + "5".
            return this.CommunicationGroup + Constants.FormatCharacterSeparatorPipe.Value + cluster;
        }

        /// <summary>
        /// Call this method to actually increment the <see cref="CommunicationPartner"/>.<see cref="keepAliveThreshold"/>.
        /// </summary>
        public void Increment() {
            // Interlocked keeps concurrent increments from being lost when keep-alive checks run
            // on several threads.
            Interlocked.Increment(ref this.keepAliveThreshold);
        }

        /// <summary>
        /// Call this method to reset the counter of <see cref="CommunicationPartner"/>.<see cref="keepAliveThreshold"/>.
        /// </summary>
        public void Reset() {
            // The counter is set to zero atomically. Initialized is set only here, so a partner
            // counts as initialized only after its first reset.
            Interlocked.Exchange(ref this.keepAliveThreshold, 0);
            this.Initialized = true;
        }
    }
}
