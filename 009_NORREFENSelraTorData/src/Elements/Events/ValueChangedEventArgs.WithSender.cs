namespace NORREFEN.SelraTor.Data.Elements.Events {
    /// <summary>
    /// A changed value together with the element it belongs to.
    /// </summary>
    public class ValueChangedEventArgs<TSender, TValue> : ValueChangedEventArgs<TValue> {
        public TSender Instance { get; }

        public ValueChangedEventArgs(TSender instance, TValue originalValue, TValue newValue) : base(originalValue, newValue) {
            Instance = instance;
        }
    }
}
