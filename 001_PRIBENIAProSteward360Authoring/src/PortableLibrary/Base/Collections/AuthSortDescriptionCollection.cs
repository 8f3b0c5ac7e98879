/*
 * Holds sort descriptions and raises SortDescriptionCollectionChanged after each clear, insert,
 * removal or replacement. The change type is the only detail it reports.
 */
using System;
using System.Collections.ObjectModel;
using PRIBENIA.ProSteward360.Authoring.PortableLibrary.Base.Types;

namespace PRIBENIA.ProSteward360.Authoring.PortableLibrary.Base.Collections
{
    public class AuthSortDescriptionCollection : Collection<AuthSortDescription>
    {
        #region Events

        /// <summary>
        /// The arguments carry the change type but not the item or index, so handlers must read the
        /// collection again.
        /// </summary>
        public event EventHandler<AuthCollectionChangedEventArgs> SortDescriptionCollectionChanged;

        #endregion

        #region Overrides

        protected override void ClearItems()
        {
            // The event fires after the base change, so handlers see the updated contents.
            base.ClearItems();
            if (SortDescriptionCollectionChanged != null)
                SortDescriptionCollectionChanged(this, new AuthCollectionChangedEventArgs(ChangeType.Cleared));
        }

        protected override void InsertItem(int index, AuthSortDescription item)
        {
            base.InsertItem(index, item);
            if (SortDescriptionCollectionChanged != null)
                SortDescriptionCollectionChanged(this, new AuthCollectionChangedEventArgs(ChangeType.Added));
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            if (SortDescriptionCollectionChanged != null)
                SortDescriptionCollectionChanged(this, new AuthCollectionChangedEventArgs(ChangeType.Removed));
        }

        protected override void SetItem(int index, AuthSortDescription item)
        {
            base.SetItem(index, item);
            if (SortDescriptionCollectionChanged != null)
                SortDescriptionCollectionChanged(this, new AuthCollectionChangedEventArgs(ChangeType.Replaced));
        }

        #endregion
    }
}
