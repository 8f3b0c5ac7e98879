/*
 * End-to-end tests that start the application through the Silverlight host and inspect the page it
 * opens. Host.Print renders the visual tree, including the grid's header and cell text, and the
 * tests compare that text after turning CRLF line endings into LF.
 */
using System.Windows;
using PRIBENIA.ProSteward360.Authoring.Controls;
using RadControlsSilverlightApp3;
using SilverlightHost;
using Xunit;

// The application is one per process, as in the plug-in, so the tests that start it run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class ProgramTests
    {
        [Fact]
        public void StartOpensTheMainPageOnItsViewModel()
        {
            // The main page's DataContext must be the same view model instance as its
            // MainPageViewModel resource, and the grid must show that view model's collection.
            Application application = Host.Start(typeof(App).Assembly);
            var page = Assert.IsType<MainPage>(application.RootVisual);
            var viewModel = Assert.IsType<MainPageViewModel>(page.DataContext);
            Assert.Same(page.Resources["MainPageViewModel"], viewModel);
            Assert.Same(viewModel.CompositionSearchCriteriaCollection, ((AuthGridView)page.FindName("CriteriaGridView")).ItemsSource);
            // The printed tree shows the grid's header row and one empty data row.
            Assert.Equal(
                "MainPage\n  Grid LayoutRoot\n    StackPanel\n      ValidationSummary WidgetValidationSummary\n      AuthGridView CriteriaGridView\n" +
                "        | Short Name | Material |\n        | | |\n      RadButton ValidateButton \"Validate\"\n",
                Host.Print(page).Replace("\r\n", "\n"));
        }

        [Fact]
        public void ButtonMarksTheFirstShortNameAsRequired()
        {
            Application application = Host.Start(typeof(App).Assembly);
            // Clicking the button, found by name, adds a required-field error to the first
            // criterion, and the printed row shows it in brackets in the Short Name cell.
            Host.Click(application, "ValidateButton");
            var criterion = ((MainPageViewModel)((MainPage)application.RootVisual).DataContext).CompositionSearchCriteriaCollection[0];
            Assert.Equal(new[] { "Short name is required." }, criterion.GetErrors("ShortName"));
            Assert.Contains("        | [Short name is required.] | |\n", Host.Print(application.RootVisual).Replace("\r\n", "\n"));
        }
    }
}
