/*
 * Keeps a list of T that can hide items failing a predicate and reorder the rest by sort
 * descriptions, while recording removed and replaced items. Hidden items leave the collection for
 * filteredItems, exposed read-only as FilteredItems. Each refilter first appends them back, then
 * partitions again, then sorts and reloads the kept items. Sorting and reloading go through
 * base.ClearItems and base.InsertItem, so they add nothing to DeletedItems, whereas Clear, Remove
 * and replacement through the indexer do while TrackDeletedItems is true. A change to
 * SortDescriptions re-sorts or refilters depending on whether the instance is a derived type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PRIBENIA.ProSteward360.Authoring.PortableLibrary.Base.Interfaces;
using PRIBENIA.ProSteward360.Authoring.PortableLibrary.Base.Types;

namespace PRIBENIA.ProSteward360.Authoring.PortableLibrary.Base.Collections
{
    public class AuthList<T> : Collection<T>, IAuthList<T>
    {
        #region Fields

        private Func<T, bool> filterExpression;
        /// <summary>
        /// Filled by ClearItems, RemoveItem and SetItem while tracking is on; nothing here empties it.
        /// </summary>
        protected List<T> deletedItems = new List<T>();
        private List<T> filteredItems = new List<T>();

        private ObjectComparer<T> objectComparer;
        /// <summary>
        /// Wraps filteredItems once in InitializeAuthList, so it shows the hidden items live rather
        /// than as a snapshot.
        /// </summary>
        private ReadOnlyCollection<T> readonlyFilteredItems;

        /// <summary>
        /// Starts false, but InitializeAuthList sets it to true without filtering, so filtering
        /// takes effect as soon as a FilterExpression is assigned.
        /// </summary>
        private bool applyFilter = false;
        protected bool trackDeletedItems = true;
        private AuthSortDescriptionCollection sortDescriptions = new AuthSortDescriptionCollection();

        #endregion Fields

        #region Constructors
        public AuthList()
        {
            InitializeAuthList();
        }

        public AuthList(int capacity) : base(new List<T>(capacity))
        {
            InitializeAuthList();
        }

        public AuthList(IEnumerable<T> collection) : base(new List<T>(collection))
        {
            InitializeAuthList();
        }
        #endregion Constructors

        #region Properties
        public bool ApplyFilter
        {
            get
            {
                return this.applyFilter;
            }
            set
            {
                // Refilters on every set, even when the value is unchanged; false with a predicate
                // in place empties the hidden set and appends those items back.
                this.applyFilter = value;
                this.FilterItems();
            }
        }
        public IList DeletedItems
        {
            get
            {
                return this.deletedItems;
            }
        }

        public ReadOnlyCollection<T> FilteredItems
        {
            get
            {
                return this.readonlyFilteredItems;
            }
        }

        public Func<T, bool> FilterExpression
        {
            get
            {
                return this.filterExpression;
            }
            set
            {
                // Compares delegate references, so a new but equivalent lambda still refilters,
                // while assigning the same delegate again does not.
                if (value != this.filterExpression)
                {
                    this.filterExpression = value;

                    this.FilterItems();
                }
            }
        }

        public AuthSortDescriptionCollection SortDescriptions
        {
            get
            {
                return this.sortDescriptions;
            }
        }
        #endregion Properties

        #region Virtual Properties
        public virtual bool TrackDeletedItems
        {
            get
            {
                return this.trackDeletedItems;
            }
            set
            {
                this.trackDeletedItems = value;
            }
        }
        #endregion Virtual Properties

        #region Methods

        // Public Methods

        public void Add(object item)
        {
            // Null passes the type check, and any other value that is not a T throws
            // ArgumentException. Added items are not tested against FilterExpression until the
            // next refilter.
            if (item is T || item == null)
                this.InsertItem(this.Count, (T)item);
            else
                throw new ArgumentException("Can not add type of " + item.GetType().ToString() + " into " + this.GetType().ToString() + ".");
        }

        public void AddRange(IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                this.InsertItem(this.Count, item);
            }
        }

        public void Filter()
        {
            this.FilterItems();
        }

        public void Insert(int index, object item)
        {
            if (item is T || item == null)
                this.InsertItem(index, (T)item);
            else
                throw new ArgumentException("Can not insert type of " + item.GetType().ToString() + " into " + this.GetType().ToString() + ".");
        }

        public void InsertRange(int index, T[] items)
        {
            // Each item goes at index plus its offset, so the array keeps its order: inserting [x,
            // y] at 1 into [a, b] gives [a, x, y, b].
            for (int offset = 0; offset < items.Length; offset++)
            {
                this.InsertItem(index + offset, items[offset]);
            }
        }

        public bool Remove(object item)
        {
            if (item is T || item == null)
            {
                T itemToRemove = (T)item;
                // IndexOf finds the first equal item, so with duplicates only the first occurrence
                // is removed and recorded.
                int index = this.IndexOf(itemToRemove);
                if (index >= 0)
                {
                    this.RemoveItem(index);
                    return true;
                }
                return false;
            }
            else
                throw new ArgumentException("Can not remove type of " + item.GetType().ToString() + " from " + this.GetType().ToString() + ".");
        }

        public void Sort()
        {
            this.SortItems(0, this.Count);
        }

        public void Sort(int index, int count)
        {
            this.SortItems(index, count);

        }

        // Protected Methods

        protected override void ClearItems()
        {
            // Only items now in the collection are recorded; hidden items stay in filteredItems
            // and come back on the next refilter.
            if (this.trackDeletedItems)
            {
                this.deletedItems.AddRange(this);
            }
            base.ClearItems();
        }

        protected virtual void FilterItems()
        {
            this.FilterItems(this.GetAllItems());
        }

        /// <summary>
        /// Example: items [a, b, c, d] with a predicate keeping b and d leave the collection as [b,
        /// d] and the hidden set as [a, c]. A later refilter appends a and c first, giving [b, d,
        /// a, c] before partitioning again.
        /// </summary>
        protected void FilterItems(T[] array)
        {
            this.filteredItems.Clear();

            // Without a predicate, or with filtering off, nothing is hidden and the whole array is
            // reloaded, sorted if descriptions exist.
            if (this.filterExpression != null && this.applyFilter)
            {
                var itemsToKeep = new Collection<T>();

                foreach (var item in array)
                {
                    if (this.filterExpression(item))
                    {
                        itemsToKeep.Add(item);
                    }
                    else
                    {
                        this.filteredItems.Add(item);
                    }
                }

                this.SortItems(itemsToKeep.ToArray(), 0, itemsToKeep.Count);
            }
            else
            {
                this.SortItems(array, 0, array.Length);
            }
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            T oldItem = this[index];

            base.RemoveItem(index);

            if (this.trackDeletedItems)
            {
                this.deletedItems.Add(oldItem);
            }
        }

        protected override void SetItem(int index, T item)
        {
            T oldItem = this[index];

            base.SetItem(index, item);

            if (this.trackDeletedItems)
            {
                this.deletedItems.Add(oldItem);
            }
        }

        #endregion Methods

        #region Virtual Methods

        protected virtual void SortItems(int index, int count)
        {
            this.SortItems(this.ToArray(), index, count);
        }

        #endregion Virtual Methods

        #region Referenced Methods

        /// <summary>
        /// Sorts only the index/count range but reloads the whole array, so items outside the range
        /// keep their places. With no sort descriptions the array is reloaded in its current order.
        /// </summary>
        protected void SortItems(T[] array, int index, int count)
        {
            if (this.SortDescriptions.Count > 0)
            {
                Array.Sort(array, index, count, this.objectComparer);
            }

            // Clearing and inserting through base skips this class's overrides, so reordering
            // records nothing in deletedItems.
            base.ClearItems();
            foreach (T item in array)
            {
                base.InsertItem(this.Count, item);
            }
        }

        // Private Methods

        private T[] GetAllItems()
        {
            // Moves the hidden items back to the end of the collection so the refilter sees every
            // item. filteredItems is not emptied here; FilterItems(T[]) clears it next.
            foreach (var filteredItem in this.filteredItems)
            {
                this.InsertItem(this.Count, filteredItem);
            }

            return this.ToArray();
        }

        private void InitializeAuthList()
        {
            // The comparer gets this list's own sort description collection, the one
            // SortDescriptions exposes and whose changes are handled below.
            this.objectComparer = new ObjectComparer<T>(this.sortDescriptions);
            this.readonlyFilteredItems = new ReadOnlyCollection<T>(this.filteredItems);
            this.sortDescriptions.SortDescriptionCollectionChanged += new EventHandler<AuthCollectionChangedEventArgs>(SortDescriptionCollectionChanged);

            this.applyFilter = true;
        }

        private void SortDescriptionCollectionChanged(object sender, AuthCollectionChangedEventArgs e)
        {
            // The plain list only re-sorts on a clear or replacement; a derived list refilters on
            // any other change, which also re-sorts.
            if (e.ChangeType == ChangeType.Cleared || (this.GetType() == typeof(AuthList<T>) && e.ChangeType == ChangeType.Replaced))
            {
                this.SortItems(0, this.Count);
            }
            else if (this.GetType() != typeof(AuthList<T>))
            {
                this.FilterItems();
            }
        }
        #endregion Referenced Methods
    }
}
