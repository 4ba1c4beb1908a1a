/*
 * A read-only list whose contents are rebuilt on demand. A derived class marks it stale with
 * DirtyCollection, and the next read (indexer, Count, Contains, IndexOf, CopyTo or enumeration)
 * calls VerifyList, which clears the dirty flag and has the derived class refill the backing list
 * through the abstract VerifyList(IList<T>). Each dirtying bumps a version counter and raises a
 * Reset collection change plus "Count" and "Item[]" property changes, to both event subscribers
 * and registered property-change listeners. Every mutating interface member calls
 * CoreUtilities.RaiseReadOnlyCollectionException, and enumerators throw if the collection is
 * dirtied while they run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
namespace Infragistics.Collections
{
    internal abstract class LazyReadOnlyNotifyCollection<T> :
        IList,
        ICollection,
        IList<T>,
        ICollection<T>,
        IEnumerable<T>,
        IEnumerable,
        INotifyCollectionChanged,
        INotifyPropertyChanged,
        ISupportPropertyChangeNotifications,
        ITypedSupportPropertyChangeNotifications<object, string>
    {
        /// <summary>
        /// Backing storage, created empty and filled only by the derived VerifyList override; the
        /// same instance is exposed to derived classes through Items.
        /// </summary>
        private List<T> _items;

        private PropertyChangedEventHandler _propertyChangedHandler;
        private PropertyChangeListenerList _propChangeListeners;

        /// <summary>
        /// One shared Reset instance is reused for every NotifyReset, since a Reset carries no item
        /// data.
        /// </summary>
        static readonly NotifyCollectionChangedEventArgs ResetArgs
            = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset); 

        /// <summary>
        /// Incremented by each DirtyCollection; enumerators compare their snapshot against it to
        /// detect changes.
        /// </summary>
        private int _version;
        /// <summary>
        /// Starts true so the very first read triggers the initial fill.
        /// </summary>
        private bool _isDirty = true;

        protected LazyReadOnlyNotifyCollection()
        {
            _propChangeListeners = new PropertyChangeListenerList();
            _items = new List<T>();
        }

        public T this[int index]
        {
            get
            {
                // Rebuilds first if dirty, so the index is checked against current contents; an
                // out-of-range index throws from List<T>.
                this.VerifyList();
                return _items[index];
            }
        }

        /// <summary>
        /// Returns the raw list without calling VerifyList, so while IsDirty is true it may still
        /// hold the previous contents.
        /// </summary>
        protected IList<T> Items
        {
            get { return _items; }
        }

        protected bool IsDirty
        {
            get
            {
                return _isDirty;
            }
        }

        internal void NotifyListeners(object sender, string property, object extraInfo)
        {
            this.OnSubObjectPropertyChanged(sender, property, extraInfo);
        }

        /// <summary>
        /// Every collection change and property change raised here reaches the listener list
        /// through this method, with the collection as sender.
        /// </summary>
        internal virtual void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
        {
            if (_propChangeListeners != null)
                ListenerList.RaisePropertyChanged(_propChangeListeners, sender, property, extraInfo);
        }

        /// <summary>
        /// Only invalidates; no rebuild happens here. The Reset notification goes out at once, so a
        /// handler that reads Count triggers the rebuild. Example: version 3 becomes 4, and an
        /// enumerator created at 3 throws on its next MoveNext.
        /// </summary>
        protected virtual void DirtyCollection()
        {
            _version++;
            _isDirty = true;
            this.NotifyReset();
        }

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            var collectionChangedHandler = _collectionChangedHandler;

            if (collectionChangedHandler != null)
                collectionChangedHandler(this, e);

            // Listeners receive the action name as the property string, for example "Reset", with
            // the event args as extra info.
            this.NotifyListeners(this, e.Action.ToString(), e);
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            var collectionPropertyHandler = _propertyChangedHandler;
            if (collectionPropertyHandler != null)
            {
                collectionPropertyHandler(this, new PropertyChangedEventArgs(propertyName));
            }

            this.NotifyListeners(this, propertyName, null);
        }

        /// <summary>
        /// The collection change is raised first, then the "Count" and "Item[]" property changes.
        /// </summary>
        protected void NotifyReset()
        {
            this.OnCollectionChanged(ResetArgs);
            this.OnPropertyChanged("Count");
            this.OnPropertyChanged("Item[]");
        }

        protected void VerifyList()
        {
            if (!_isDirty)
                return;
 
            // The flag is cleared before the derived fill runs, so reads of Count or the indexer
            // inside the fill return at once instead of recursing. If the fill throws, the flag
            // stays cleared until the next DirtyCollection.
            _isDirty = false;
            this.VerifyList(_items);
        }

        /// <summary>
        /// Receives the same list instance as Items, still holding its previous contents; whatever
        /// it leaves in the list is what readers see.
        /// </summary>
        protected abstract void VerifyList(IList<T> list);

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Explicit implementation, reachable only through an INotifyPropertyChanged reference;
        /// Delegate.Combine and Delegate.Remove accept a null current handler.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                _propertyChangedHandler = Delegate.Combine(_propertyChangedHandler, value) as PropertyChangedEventHandler;
            }
            remove
            {
                _propertyChangedHandler = Delegate.Remove(_propertyChangedHandler, value) as PropertyChangedEventHandler;
            }
        }

        #endregion //INotifyPropertyChanged Members

        #region INotifyCollectionChanged Members

        NotifyCollectionChangedEventHandler _collectionChangedHandler;
        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add
            {
                _collectionChangedHandler = Delegate.Combine(_collectionChangedHandler, value) as NotifyCollectionChangedEventHandler;
            }
            remove
            {
                _collectionChangedHandler = Delegate.Remove(_collectionChangedHandler, value) as NotifyCollectionChangedEventHandler;
            }
        }

        #endregion //INotifyCollectionChanged Members

        #region class Enumerator

        /// <summary>
        /// Walks the collection by index through its public Count and indexer rather than a
        /// List&lt;T&gt; enumerator, guarding with the version snapshot.
        /// </summary>
        private class Enumerator : IEnumerator<T>
        {
            private LazyReadOnlyNotifyCollection<T> _collection;
            private int _version;
            private T _current;
            private int _index;

            internal Enumerator(LazyReadOnlyNotifyCollection<T> collection)
            {
                _collection = collection;

                // Rebuilds before the version is captured, so the snapshot matches the freshly
                // filled contents.
                _collection.VerifyList();

                _version = collection._version;
                 
                // Cannot throw here, because the version was captured just above.
                this.Reset();
            }

            private void ThrowIfVersionChanged()
            {
                if (_version != _collection._version)
                    throw new InvalidOperationException();
            }

            #region IEnumerator<T> Members

            public void Dispose()
            {
            }

            #endregion //IEnumerator<T> Members

            #region IEnumerator Members

            object IEnumerator.Current
            {
                get { return _current; }
            }

            public bool MoveNext()
            {
                // Each step rechecks the version, so any DirtyCollection between steps throws
                // InvalidOperationException even if the rebuilt contents would be identical.
                this.ThrowIfVersionChanged();
                if (_index < _collection.Count)
                {
                    _current = _collection[_index];
                    _index++;
                    return true;
                }

                // Pins the index at the end so further MoveNext calls keep returning false.
                _index = _collection.Count;
                _current = default(T);
                return false;
            }

            public void Reset()
            {
                this.ThrowIfVersionChanged();

                _index = 0;
                _current = default(T);
            }

            #endregion //IEnumerator Members

            #region IEnumerator<T> Members

            public T Current
            {
                get { return _current; }
            }


            #endregion //IEnumerator<T> Members
        }
        
        #endregion //class Enumerator

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new Enumerator(this);
        }

        #endregion

        #region IEnumerable<T> Members

        public IEnumerator<T> GetEnumerator()
        {
            return new Enumerator(this);
        }

        #endregion

        #region ICollection<T> Members

        void ICollection<T>.Add(T item)
        {
            CoreUtilities.RaiseReadOnlyCollectionException();
        }

        void ICollection<T>.Clear()
        {
            CoreUtilities.RaiseReadOnlyCollectionException();
        }

        public bool Contains(T item)
        {
            VerifyList();
            return _items.Contains(item);
        }

        void ICollection<T>.CopyTo(T[] array, int arrayIndex)
        {
            VerifyList();
            _items.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Virtual, and the enumerator uses this Count as its bound, so an override changes how far
        /// enumeration runs.
        /// </summary>
        public virtual int Count
        {
            get
            {
                VerifyList();
                return _items.Count;
            }
        }

        bool ICollection<T>.IsReadOnly
        {
            get { return true; }
        }

        bool ICollection<T>.Remove(T item)
        {
            CoreUtilities.RaiseReadOnlyCollectionException();
            return false;
        }

        #endregion

        #region IList<T> Members

        public int IndexOf(T item)
        {
            VerifyList();
            return _items.IndexOf(item);
        }

        void IList<T>.Insert(int index, T item)
        {
            CoreUtilities.RaiseReadOnlyCollectionException();
        }

        void IList<T>.RemoveAt(int index)
        {
            CoreUtilities.RaiseReadOnlyCollectionException();
        }

        T IList<T>.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                CoreUtilities.RaiseReadOnlyCollectionException();
            }
        }

        #endregion

        void ICollection.CopyTo(Array array, int index)
        {
            VerifyList();
            // Goes through the non-generic ICollection.CopyTo, so an incompatible array type
            // throws from List<T>.
            ICollection col = _items as ICollection;
            col.CopyTo(array, index);
        }

        bool ICollection.IsSynchronized
        {
            get { return false; }
        }

        object ICollection.SyncRoot
        {
            get
            {
                // The backing list itself serves as the lock object.
                return _items;
            }
        }

        int IList.Add(object value)
        {
            CoreUtilities.RaiseReadOnlyCollectionException();
            return -1;
        }

        void IList.Clear()
        {
            CoreUtilities.RaiseReadOnlyCollectionException();
        }

        bool IList.Contains(object value)
        {
            VerifyList();
            return ((IList)_items).Contains(value);
        }

        int IList.IndexOf(object value)
        {
            VerifyList();
            return ((IList)_items).IndexOf(value);
        }

        void IList.Insert(int index, object value)
        {
            CoreUtilities.RaiseReadOnlyCollectionException();
        }

        /// <summary>
        /// Reports false even though IsReadOnly is true; the mutators throw regardless.
        /// </summary>
        bool IList.IsFixedSize
        {
            get { return false; }
        }

        bool IList.IsReadOnly
        {
            get { return true; }
        }

        void IList.Remove(object value)
        {
            CoreUtilities.RaiseReadOnlyCollectionException();
        }

        void IList.RemoveAt(int index)
        {
            CoreUtilities.RaiseReadOnlyCollectionException();
        }

        object IList.this[int index]
        {
            get
            {
                VerifyList();
                return _items[index];
            }
            set
            {
                CoreUtilities.RaiseReadOnlyCollectionException();
            }
        }

        #region ISupportPropertyChangeNotifications Members

        void ITypedSupportPropertyChangeNotifications<object, string>.AddListener(ITypedPropertyChangeListener<object, string> listener, bool useWeakReference)
        {
            // The weak-reference choice is passed straight to the listener list; these listeners
            // receive the same notifications as OnSubObjectPropertyChanged raises.
            _propChangeListeners.Add(listener, useWeakReference);
        }

        void ITypedSupportPropertyChangeNotifications<object, string>.RemoveListener(ITypedPropertyChangeListener<object, string> listener)
        {
            _propChangeListeners.Remove(listener);
        }

        #endregion
    } 
}
