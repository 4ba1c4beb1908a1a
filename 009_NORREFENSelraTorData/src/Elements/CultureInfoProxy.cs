/*
 * Lets culture information be serialized through a surrogate. A surrogate selector registers one
 * shared surrogate for both CultureInfo and CultureInfoProxy. On writing, the surrogate stores the
 * object's ToString() text under a single key. On reading, it rebuilds a CultureInfo from that
 * text and falls back to the invariant culture if that fails.
 */
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;

namespace NORREFEN.SelraTor.Data.Elements
{
    /// <summary>
    /// Used for serialization of culture information through a serialization surrogate.
    /// </summary>
    [Obfuscation(Exclude = true, StripAfterObfuscation = true)]
    public sealed class CultureInfoProxy
    {
    }
    internal sealed class ISerializationSurrogateProxySelector : SurrogateSelector
    {
        public static ISerializationSurrogateProxySelector Instance
        {
            get;
        } = new ISerializationSurrogateProxySelector();
        public ISerializationSurrogateProxySelector()
        {
            AddSurrogate(typeof(CultureInfoProxy), new StreamingContext(StreamingContextStates.All), CultureInfoProxySerializationSurrogate.Instance);
            // Both types map to the same surrogate instance for every streaming context, so either
            // one is read back as a CultureInfo.
            AddSurrogate(typeof(CultureInfo), new StreamingContext(StreamingContextStates.All), CultureInfoProxySerializationSurrogate.Instance);
        }
    }

    internal sealed class CultureInfoProxySerializationSurrogate : ISerializationSurrogate
    {
        private const string Name = "m_name";
        public static CultureInfoProxySerializationSurrogate Instance
        {
            get;
        } = new CultureInfoProxySerializationSurrogate();
        public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
        {
            // For a CultureInfo, ToString() gives its name, so "de-DE" is stored as m_name =
            // "de-DE".
            info.AddValue(Name, obj.ToString());
        }
        public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
        {
            // The returned object replaces obj. Any failure here, such as an unknown culture name,
            // yields the invariant culture instead of an exception.
            try
            {
                return new System.Globalization.CultureInfo(info.GetString(Name));
            }
            catch
            {
                return System.Globalization.CultureInfo.InvariantCulture;
            }
        }
    }
}
