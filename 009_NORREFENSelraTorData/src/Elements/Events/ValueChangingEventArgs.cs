using System.ComponentModel;

namespace NORREFEN.SelraTor.Data.Elements.Events {
    /// <summary>
    /// A value about to change; handlers can cancel the change.
    /// </summary>
    public class ValueChangingEventArgs<T> : CancelEventArgs {
        public T OriginalValue { get; }

        public T NewValue { get; set; }

        public ValueChangingEventArgs(T originalValue, T newValue) {
            OriginalValue = originalValue;
            NewValue = newValue;
        }
    }
}
