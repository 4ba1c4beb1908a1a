using System;
using System.Runtime.Serialization;

namespace NORREFEN.SelraTor.Data
{
    /// <summary>
    /// One event of the SelraTor runtime: a value for the connector named by its connection
    /// string ("group.catalogue.block.connector").
    /// </summary>
    [Serializable, DataContract]
    public class SelraTorEventArgs : EventArgs
    {
        [DataMember] public SelraTorEventArgsTypes Type { get; set; }

        [DataMember] public string ConnectionString { get; set; }

        [DataMember] public object Value { get; set; }

        public SelraTorEventArgs(string connectionString, object value) : this(SelraTorEventArgsTypes.Value, connectionString, value)
        {
        }

        public SelraTorEventArgs(SelraTorEventArgsTypes type, string connectionString, object value)
        {
            Type = type;
            ConnectionString = connectionString;
            Value = value;
        }

        public override string ToString() => ConnectionString + "=" + Value;
    }
}
