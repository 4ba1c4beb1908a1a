using System;

namespace NORREFEN.Common.Assistant
{
    /// <summary>Provides the message assistant.</summary>
    public static class MessageAssistant
    {
        private static readonly string TrackingInfo = $"{Environment.NewLine}{Environment.NewLine}Tracking Information:{Environment.NewLine}";

        /// <summary>Converts the message into error message.</summary>
        /// <param name="message">The message.</param>
        /// <param name="ex">The exception.</param>
        /// <returns>The error message.</returns>
        public static string ToErrorMessage(this string message, Exception ex)
        {
            // The combined text is a format string: {0} is a newline, {1} the exception message
            // chain, {2} the stack trace. Any braces in the message itself must be escaped or
            // Format throws.
            var result = string.Format(message.ToFormattedErrorMessage(), Environment.NewLine, ex.ToErrorMessage(), ex.StackTrace);

            return result;
        }

        /// <summary>Converts the message into error message with additional data.</summary>
        /// <param name="message">The message.</param>
        /// <param name="ex">The exception.</param>
        /// <param name="data">The data.</param>
        /// <returns>The error message.</returns>
        public static string ToErrorMessage(this string message, Exception ex, string data)
        {
            // The data is appended after the full error text using its own format, with {0} as a
            // newline and {1} as the data.
            var result = message.ToErrorMessage(ex) + string.Format(HardwareInfoResources.ErrorData, Environment.NewLine, data);

            return result;
        }

        /// <summary>
        /// Recursive: each inner exception adds a "Tracking Information" header and its own
        /// message, outermost first.
        /// </summary>
        private static string ToErrorMessage(this Exception x)
        {
            var result = x.Message;

            if (x.InnerException != null)
            {
                result = x.Message + TrackingInfo + x.InnerException.ToErrorMessage();
            }

            return result;
        }

        private static string ToFormattedErrorMessage(this string x)
        {
            // The resource text supplies the format placeholders that ToErrorMessage fills in.
            var result = x + HardwareInfoResources.ErrorMessage;

            return result;
        }
    }
}
