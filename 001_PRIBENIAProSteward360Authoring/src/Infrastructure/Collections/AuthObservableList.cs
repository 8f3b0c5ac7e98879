/*
 * Keeps a list whose visible contents come from the AuthList<T> base, plus a private shadow list
 * that follows each insert, removal, replacement and clear in the same relative order. FilterItems
 * reapplies the base filter to a snapshot of that shadow list. Each change goes through a shared
 * NotifyCollectionChanged helper, which raises CollectionChanged only while NotificationsEnabled
 * is true. ForceCollectionChangeNotification bypasses that flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using PRIBENIA.ProSteward360.Authoring.Infrastructure.Interfaces.Collections;
using PRIBENIA.ProSteward360.Authoring.PortableLibrary.Base.Collections;

namespace PRIBENIA.ProSteward360.Authoring.Infrastructure.Collections
{
    public sealed class AuthObservableList<T> : AuthList<T>, IAuthObservableList, INotifyCollectionChanged where T : new()
    {
        /// <summary>
        /// Filtering and sorting do not change this list; only the insert, remove, set and clear
        /// overrides do.
        /// </summary>
        private List<T> hiddenCollection;

        /// <summary>
        /// A private backing delegate, so the public event accessors and NotifyCollectionChanged
        /// share one invocation list.
        /// </summary>
        private event NotifyCollectionChangedEventHandler CollectionChangedEventHandler;

        /// <summary>
        /// When false, both lists are still updated, but no CollectionChanged event is raised.
        /// </summary>
        private bool notificationsEnabled;

        #region Constructor

        public AuthObservableList()
        {
            InitializeAuthObservableList();
            hiddenCollection = new List<T>();
        }

        public AuthObservableList(int capacity) : base(capacity)
        {
            InitializeAuthObservableList();
            hiddenCollection = new List<T>(capacity);
        }

        public AuthObservableList(IEnumerable<T> collection) : base(collection)
        {
            InitializeAuthObservableList();
            hiddenCollection = new List<T>(collection);
        }

        #endregion

        #region Properties

        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add { CollectionChangedEventHandler += value; }
            remove { CollectionChangedEventHandler -= value; }
        }

        public bool NotificationsEnabled
        {
            get { return notificationsEnabled; }
            set { notificationsEnabled = value; }
        }

        #endregion

        #region Methods

        public void PopulateIds()
        {
        }

        public void ForceCollectionChangeNotification()
        {
            // Raises Reset even when NotificationsEnabled is false.
            NotifyCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        #endregion

        #region Overrides
        protected override void ClearItems()
        {
            base.ClearItems();
            hiddenCollection.Clear();
            if (NotificationsEnabled)
                NotifyCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        protected override void FilterItems()
        {
            // The base overload gets an array copy of the shadow list, and a Reset follows because
            // any number of visible items may change.
            FilterItems(hiddenCollection.ToArray());
            if (NotificationsEnabled)
                NotifyCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            // Count already includes the new item here, so index == Count - 1 means it was
            // appended; for example, inserting at 3 into three items gives Count 4.
            if (index == Count - 1)
                // insert at the end
                hiddenCollection.Add(item);
            else
            {
                // follow the order of the explicitly sorted list
                var insertBeforeItem = this[index + 1];
                // The new item goes before its visible successor's position in the shadow list;
                // for example, visible [A,C] and shadow [A,B,C], inserting X at 1, puts X before
                // C, giving [A,B,X,C]. IndexOf uses the first equal match.
                hiddenCollection.Insert(hiddenCollection.IndexOf(insertBeforeItem), item);
            }
            if (NotificationsEnabled)
                NotifyCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
        }
        protected override void RemoveItem(int index)
        {
            // The item is read before removal, because afterwards the index points at its
            // successor.
            T item = this[index];
            base.RemoveItem(index);
            // List.Remove drops only the first equal occurrence in the shadow list.
            hiddenCollection.Remove(item);
            if (NotificationsEnabled)
                NotifyCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
        }

        protected override void SetItem(int index, T item)
        {
            T oldItem = this[index];
            base.SetItem(index, item);
            // The replacement keeps the old item's slot in the shadow list, so its order is
            // preserved.
            hiddenCollection[hiddenCollection.IndexOf(oldItem)] = item;
            if (NotificationsEnabled)
                NotifyCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, item, oldItem, index));
        }

        protected override void SortItems(int index, int count)
        {
            // Only the visible base list is reordered; the shadow list keeps its insertion order.
            base.SortItems(index, count);
            if (NotificationsEnabled)
                NotifyCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        #endregion

        #region Private Methods

        private void InitializeAuthObservableList()
        {
            // Every constructor runs this, so notifications start enabled.
            NotificationsEnabled = true;
        }

        private void NotifyCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (CollectionChangedEventHandler != null)
                CollectionChangedEventHandler(this, e);
        }

        #endregion
    }
}
