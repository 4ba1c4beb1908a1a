/*
 * Generic event data for a value change.
 */
using System;

namespace NORREFEN.SelraTor.Data.Elements.Events {
    public class ValueChangedEventArgs<T> : EventArgs {
        public T OriginalValue { get; }

        /// <summary>
        /// Unlike OriginalValue, this stays settable after construction.
        /// </summary>
        public T NewValue { get; set; }

        public ValueChangedEventArgs(T originalValue, T newValue) {
            OriginalValue = originalValue;
            NewValue = newValue;
        }


    }
}
