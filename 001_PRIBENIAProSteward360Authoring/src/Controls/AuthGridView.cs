using System;
using System.Windows;
using Telerik.Windows.Controls;

namespace PRIBENIA.ProSteward360.Authoring.Controls
{
    /// <summary>
    /// A RadGridView that reports each change of its frozen column count while
    /// NotifyFrozenColumnCountChanged is true, and stays silent while it is false.
    /// </summary>
    public class AuthGridView : RadGridView
    {
        public AuthGridView()
        {
            NotifyFrozenColumnCountChanged = true;
        }

        public event EventHandler FrozenColumnCountChanged;

        public bool NotifyFrozenColumnCountChanged { get; set; }

        protected override void OnFrozenColumnCountChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnFrozenColumnCountChanged(e);
            if (NotifyFrozenColumnCountChanged && FrozenColumnCountChanged != null)
                FrozenColumnCountChanged(this, EventArgs.Empty);
        }
    }
}
