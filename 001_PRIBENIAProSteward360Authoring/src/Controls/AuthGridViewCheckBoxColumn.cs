using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using PRIBENIA.ProSteward360.Authoring.Infrastructure.Interfaces.UI;

namespace PRIBENIA.ProSteward360.Authoring.Controls
{
    /// <summary>
    /// Represents the Telerik's <see cref="GridViewCheckBoxColumn" /> with many customizations. Used
    /// to customize the look and feel of the grids.
    /// </summary>
    public class AuthGridViewCheckBoxColumn : GridViewCheckBoxColumn, IAuthGridViewColumn
    {
        public AuthGridViewCheckBoxColumn()
        {
            // Applies the shared cell style only when no style is present yet; a style set in XAML
            // is assigned after this constructor runs and replaces it.
            if (CellStyle == null) CellStyle = Application.Current.Resources["AuthGridViewCellStyle"] as Style;
            // A single click on the cell opens the editor, so the checkbox toggles without first
            // selecting the cell.
            EditTriggers = GridViewEditTriggers.CellClick | GridViewEditTriggers.CurrentCellClick | GridViewEditTriggers.MouseClick;
        }

        /// <summary>
        /// Identifies the CheckChangedCommand dependency property.
        /// </summary>
        public static readonly DependencyProperty CheckChangedCommandProperty =
            DependencyProperty.Register("CheckChangedCommand", typeof(ICommand), typeof(AuthGridViewCheckBoxColumn), null);

        /// <summary>
        /// CheckChangedCommand from ViewModel.
        /// </summary>
        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public ICommand CheckChangedCommand
        {
            get { return (ICommand) GetValue(CheckChangedCommandProperty); }
            set { SetValue(CheckChangedCommandProperty, value); }
        }

        /// <summary>
        /// Creates an instance of a checkbox ("Edit" mode of the CheckBox column) when the user clicks a checkbox cell.
        /// </summary>
        /// <param name="cell">The <see cref="GridViewCell" /> for which an edit element is created.</param>
        /// <param name="dataItem">The object associated with the row.</param>
        /// <returns>
        /// An instance of a checkbox ("Edit" mode of the CheckBox column) when the user clicks a checkbox cell.
        /// </returns>
        public override FrameworkElement CreateCellEditElement(GridViewCell cell, object dataItem)
        {
            var element = base.CreateCellEditElement(cell, dataItem);
            if (element is CheckBox)
            {
                // Each toggle by the user runs CheckChangedCommand for the row's item.
                (element as CheckBox).Click += (sender, e) =>
                {
                    if (CheckChangedCommand != null && CheckChangedCommand.CanExecute(dataItem)) CheckChangedCommand.Execute(dataItem);
                };
            }
            return element;
        }

        /// <summary>
        /// Creates an instance of a checkbox ("non-Edit" mode of the CheckBox column).
        /// </summary>
        /// <param name="cell">The <see cref="T:Telerik.Windows.Controls.GridView.GridViewCell" /> for which an visualelement is created.</param>
        /// <param name="dataItem">The object associated with the row.</param>
        /// <returns>
        /// An instance of an element that will represent the checkbox ("non-Edit" mode of the CheckBox column).
        /// </returns>
        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            return base.CreateCellElement(cell, dataItem);
        }

        /// <summary>
        /// Wraps plain-text headers in a centered TextBlock that wraps its text; headers that are
        /// already elements are left as they are.
        /// </summary>
        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
        {
            base.OnPropertyChanged(args);
            if (args.PropertyName == "Header" && Header != null)
            {
                // Assigning the TextBlock raises another "Header" change, but it is no longer a
                // string, so the second pass does nothing and the handler does not loop.
                if (Header.GetType() == typeof(string))
                {
                    // For some reason, replacing the wrapping TextBlock within Telerik isn't working, so we're gonna manipulate it here.
                    Header = new TextBlock
                                   {
                                       Text = Header.ToString(),
                                       TextWrapping = TextWrapping.Wrap,
                                       TextAlignment = TextAlignment.Center
                                   };
                }
            }
        }

        /// <summary>
        /// Returns the header text whether it is still a string or has been wrapped in a TextBlock.
        /// Otherwise it falls back to UniqueName, then to an empty string.
        /// </summary>
        public string GetColumnHeader()
        {
            if (Header is TextBlock) return (Header as TextBlock).Text;
            else if (Header is string) return Header as string;
            else if(!String.IsNullOrEmpty(UniqueName)) return UniqueName;
            else return String.Empty;
        }
    }
}
