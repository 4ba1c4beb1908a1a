/*
 * Registers one shared culture surrogate with a serialization surrogate selector, for both the
 * proxy type and CultureInfo.
 */
using System.Globalization;
using System.Runtime.Serialization;

namespace NORREFEN.SelraTor.Data.Elements
{
    public sealed class ElementSurrogateSelector : System.Runtime.Serialization.SurrogateSelector
    {
        public ElementSurrogateSelector()
        {
            // Culture
            AddSurrogate
                (
                    typeof(CultureInfoProxy),
                    new StreamingContext(StreamingContextStates.All),
                    CultureInfoSurrogate.Instance
                );

            // CultureInfo maps to the same surrogate instance as the proxy type, so either type in
            // a serialized graph is routed to it.
            AddSurrogate
                (
                    typeof(CultureInfo),
                    new StreamingContext(StreamingContextStates.All),
                    CultureInfoSurrogate.Instance
                );
        }

        /// <summary>
        /// Built once at type initialization.
        /// </summary>
        public static ElementSurrogateSelector Instance { get; } = new ElementSurrogateSelector();
    }
}
