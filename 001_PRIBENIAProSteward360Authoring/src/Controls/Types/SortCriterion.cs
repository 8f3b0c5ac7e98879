/*
 * Holds one sort rule, a column index and a direction, and raises PropertyChanged when either
 * changes so the rule can be bound.
 */
namespace PRIBENIA.ProSteward360.Authoring.Controls.Types
{
    using System.ComponentModel;
    using PRIBENIA.ProSteward360.Authoring.Infrastructure.Interfaces.UI;
    using PRIBENIA.ProSteward360.Authoring.PortableLibrary.Base.Types;

    public class SortCriterion : INotifyPropertyChanged
    {
        private int? columnIndex;
        /// <summary>
        /// Defaults to ascending, so the parameterless constructor gives an ascending rule with no
        /// column chosen.
        /// </summary>
        private bool ascending = true;

        public SortCriterion()
        {
        }

        public SortCriterion(int columnIndex, bool ascending)
        {
            // Set through the properties, but no handler can be attached during construction, so
            // no event reaches anyone here.
            this.ColumnIndex = columnIndex;
            this.Ascending = ascending;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public int? ColumnIndex
        {
            get
            {
                return this.columnIndex;
            }

            set
            {
                // A nullable comparison: assigning the current index, or null when already null,
                // raises nothing.
                if (value != this.columnIndex)
                {
                    this.columnIndex = value;
                    this.NotifyPropertyChanged("ColumnIndex");
                }
            }
        }

        public bool Ascending
        {
            get
            {
                return this.ascending;
            }

            set
            {
                if (value != this.ascending)
                {
                    this.ascending = value;
                    this.NotifyPropertyChanged("Ascending");
                }
            }
        }

        private void NotifyPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
