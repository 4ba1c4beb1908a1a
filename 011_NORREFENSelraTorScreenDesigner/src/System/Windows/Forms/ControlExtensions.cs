using System.Reflection;
using System.Windows.Forms;
using SelraTor.Shared.Extension;

namespace System.Windows.Forms {
    /// <summary>
    /// extension methods on the forms <see cref="Control"/>.
    /// </summary>
    public static class ControlExtensions {
        /// <summary>
        /// Determines if the specified control participates in the layout engine.
        /// </summary>
        /// <param name="self">The control in question.</param>
        /// <returns>Returns a value indicating whether the specified control participates in the layout engine.</returns>
        public static bool ParticipatesInLayout(this Control self) {
            // The style-query method is looked up by name among non-public instance members, so a
            // control type that lacks it yields null here and falls back to Visible.
            var property = self.GetType().GetMethod(Constants.MethodGetStyle.Value, BindingFlags.Instance | BindingFlags.NonPublic);
            var containsStyleMethod = property != null;
            var isControlOfContainerType = false;
            if (containsStyleMethod) {
                try {
                    // If the invoked method throws, the result is taken from Visible instead, so
                    // the caller never sees the exception.
                    isControlOfContainerType = (bool) property.Invoke(self, null);
                } catch {
                    isControlOfContainerType = self.Visible;
                }
            } else {
                isControlOfContainerType = self.Visible;
            }
            return isControlOfContainerType;
        }
    }
}
