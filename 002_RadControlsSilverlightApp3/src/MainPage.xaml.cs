/*
 * Main page code-behind that uses a XAML resource as its view model and, on a button click, flags
 * a short-name error on the first search criterion.
 */
namespace RadControlsSilverlightApp3
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    public partial class MainPage : UserControl
	{
		public MainPage()
		{
			// Must run first, because it loads the resources that are read on the next step.
			this.InitializeComponent();

			// Set the data context.
			this.DataContext = this.Resources["MainPageViewModel"];

			LayoutRoot.BindingValidationError += new EventHandler<ValidationErrorEventArgs>(LayoutRoot_BindingValidationError);
		}

		private void LayoutRoot_BindingValidationError(object sender, ValidationErrorEventArgs e)
		{
		}

		/// <summary>
		/// Needs a MainPageViewModel as data context and at least one criterion in the collection;
		/// otherwise this throws.
		/// </summary>
		private void RadButton_Click(object sender, RoutedEventArgs e)
		{
			(this.DataContext as MainPageViewModel).CompositionSearchCriteriaCollection[0].AddErrorForProperty("ShortName", "Short name is required.");
		}
	}
}
