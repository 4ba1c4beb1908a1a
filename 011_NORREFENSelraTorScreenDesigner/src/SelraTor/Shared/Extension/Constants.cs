using System;

namespace SelraTor.Shared.Extension
{
    /// <summary>Fixed strings of this library (messages, formats and reflected member names).</summary>
    internal static class Constants
    {
        public static readonly Lazy<string> ExceptionArgumentCommunicationGroupIsNull = new Lazy<string>(() => "The communication group is null or empty.");

        public static readonly Lazy<string> ExceptionArgumentCommunicationPartnerMustBeGreaterZero = new Lazy<string>(() => "The communication partner must be greater than zero.");

        public static readonly Lazy<string> FormatCharacterSeparatorPipe = new Lazy<string>(() => "|");

        /// <summary>Control.GetStyle, read by reflection.</summary>
        public static readonly Lazy<string> MethodGetStyle = new Lazy<string>(() => "GetStyle");
    }
}
