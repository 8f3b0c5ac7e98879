using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using PRIBENIA.ProSteward360.Authoring.Infrastructure.Interfaces.UI;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace PRIBENIA.ProSteward360.Authoring.Controls
{
    /// <summary>
    /// Represents the Telerik's <see cref="GridViewDataColumn" /> with many customizations. Used
    /// to customize the look and feel of the grids.
    /// </summary>
    public class AuthGridViewDataColumn : GridViewDataColumn, IAuthGridViewColumn
    {
        private ActionOnLostFocus currentActionOnLostFocus;

        public AuthGridViewDataColumn()
        {
            // A single click on the cell opens the editor, with no separate click to select it
            // first.
            EditTriggers = GridViewEditTriggers.CellClick | GridViewEditTriggers.CurrentCellClick | GridViewEditTriggers.MouseClick;
        }

        /// <summary>
        /// Identifies the DataChangedCommand dependency property.
        /// </summary>
        public static readonly DependencyProperty DataChangedCommandProperty =
            DependencyProperty.Register("DataChangedCommand", typeof(ICommand), typeof(AuthGridViewDataColumn), null);

        /// <summary>
        /// DataChangedCommand from ViewModel.
        /// </summary>
        public ICommand DataChangedCommand
        {
            get { return (ICommand)GetValue(DataChangedCommandProperty); }
            set { SetValue(DataChangedCommandProperty, value); }
        }

        /// <summary>
        /// Identifies the MultiLineEditEnabled dependency property.
        /// </summary>
        public static readonly DependencyProperty MultiLineEditEnabledProperty =
            DependencyProperty.Register("MultiLineEditEnabled", typeof(bool), typeof(AuthGridViewDataColumn), new PropertyMetadata(false));

        /// <summary>
        /// Allows a column to be editable as a multiline.
        /// </summary>
        public bool MultiLineEditEnabled
        {
            get { return (bool)GetValue(MultiLineEditEnabledProperty); }
            set { SetValue(MultiLineEditEnabledProperty, value); }
        }

        /// <summary>
        /// Creates an instance of an editor to be used for data editing operations on the column.
        /// </summary>
        /// <param name="cell">The <see cref="T:Telerik.Windows.Controls.GridView.GridViewCell" /> for which an edit element is created.</param>
        /// <param name="dataItem">The object associated with the row.</param>
        /// <returns>
        /// An instance of an editor to be used for data editing operations on the column.
        /// </returns>
        public override FrameworkElement CreateCellEditElement(GridViewCell cell, object dataItem)
        {
            var element = base.CreateCellEditElement(cell, dataItem);
            if (element is TextBox)
            {
                AddContextMenu(element, true);
                // Each change the user makes in the editor runs DataChangedCommand for the row's item.
                (element as TextBox).TextChanged += (sender, e) => ExecuteDataChangedCommand(dataItem);
            }
            else if (element is RadDatePicker)
            {
                // The style is set before ApplyTemplate so the template built is the one from this
                // style. The template must be applied before FindChildByType can reach its parts.
                var datePicker = element as RadDatePicker;
                datePicker.Style = Application.Current.Resources["RadDateTimePickerStyle"] as Style;
                datePicker.ApplyTemplate();
                // Focusing the picker keeps the existing text selection instead of replacing it.
                datePicker.SelectionOnFocus = SelectionOnFocus.Unchanged;

                // Access the text box part of the Telerik.Windows.Controls.RadDateTimePicker
                RadWatermarkTextBox dateTextBox = datePicker.FindChildByType<RadWatermarkTextBox>();

                // The context menu is added only when the styled template actually contains a
                // watermark text box.
                if (dateTextBox != null)
                {
                    AddContextMenu(datePicker, false);
                }
                datePicker.SelectionChanged += (sender, e) => ExecuteDataChangedCommand(dataItem);
            }

            if (MultiLineEditEnabled)
            {
                // Registered with handledEventsToo so the handler still runs after the editor has
                // already marked the click handled.
                element.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(MouseLeftButtonDownHandler), true);
            }

            return element;
        }

        /// <summary>
        /// Creates an instance of a visual representation of the data in the column.
        /// </summary>
        /// <param name="cell">The <see cref="T:Telerik.Windows.Controls.GridView.GridViewCell" /> for which an visualelement is created.</param>
        /// <param name="dataItem">The object associated with the row.</param>
        /// <returns>
        /// An instance of a visual element that will represent the data in the column.
        /// </returns>
        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            // Runs only while the column has no CellStyle. The first item whose property resolves
            // chooses the style for the whole column, and later cells skip this block.
            if (DataMemberBinding != null && DataMemberBinding.Path != null && CellStyle == null)
            {
                // The binding path is treated as one property name on the item's runtime type. A
                // dotted path such as "Unit.Name" gives null, so no style is chosen and the lookup
                // repeats for the next cell.
                var property = dataItem.GetType().GetProperty(this.DataMemberBinding.Path.Path);
              
                if (property != null)
                {
                    // A string gets the left style, DateTime and DateTime? get the shared style,
                    // and every other type, for example int or decimal, gets the right style.
                    if (property.PropertyType == typeof(string))
                    {
                        CellStyle = Application.Current.Resources["AuthGridViewCellStyleLeft"] as Style;
                    }
                    else if (property.PropertyType == typeof(DateTime?) || property.PropertyType == typeof(DateTime))
                    {
                        CellStyle = Application.Current.Resources["AuthGridViewCellStyle"] as Style;
                    }
                    else
                    {
                        CellStyle = Application.Current.Resources["AuthGridViewCellStyleRight"] as Style;
                    }

                    // The current cell is styled directly as well as through the column.
                    cell.Style = CellStyle;
                }
            }

            return base.CreateCellElement(cell, dataItem);
        }

        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
        {
            base.OnPropertyChanged(args);
            if (args.PropertyName == "Header" && Header != null)
            {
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

        public string GetColumnHeader()
        {
            if (Header is TextBlock) return (Header as TextBlock).Text;
            else if (Header is string) return Header as string;
            else if (!String.IsNullOrEmpty(UniqueName)) return UniqueName;
            else return String.Empty;
        }

        /// <summary>
        /// Cut, Copy and Paste act through the Clipboard on the editor's text box: the TextBox
        /// itself, or the date picker's RadWatermarkTextBox. The special characters are inserted at
        /// the caret, replacing any selection.
        /// </summary>
        private void AddContextMenu(FrameworkElement element, bool showSpecialCharacters)
        {
            TextBox textBox = element as TextBox ?? element.FindChildByType<RadWatermarkTextBox>();
            RadContextMenu contextMenu = new RadContextMenu();
            contextMenu.Items.Add(CreateMenuItem("Cut", () => { Clipboard.SetText(textBox.SelectedText); textBox.SelectedText = String.Empty; }));
            contextMenu.Items.Add(CreateMenuItem("Copy", () => Clipboard.SetText(textBox.SelectedText)));
            contextMenu.Items.Add(CreateMenuItem("Paste", () => textBox.SelectedText = Clipboard.GetText()));
            if (showSpecialCharacters)
            {
                foreach (string character in new[] { "°", "±", "µ", "≤", "≥" })
                {
                    contextMenu.Items.Add(CreateMenuItem(character, () => textBox.SelectedText = character));
                }
            }

            // While the menu is open the editor loses focus, and the grid must not end the edit.
            contextMenu.Opened += (sender, e) =>
            {
                currentActionOnLostFocus = DataControl.ActionOnLostFocus;
                DataControl.ActionOnLostFocus = ActionOnLostFocus.None;
            };
            contextMenu.Closed += (sender, e) => DataControl.ActionOnLostFocus = currentActionOnLostFocus;
            RadContextMenu.SetContextMenu(element, contextMenu);
        }

        private static RadMenuItem CreateMenuItem(string header, Action click)
        {
            RadMenuItem menuItem = new RadMenuItem { Header = header };
            menuItem.Click += (sender, e) => click();
            return menuItem;
        }

        private void ExecuteDataChangedCommand(object dataItem)
        {
            if (DataChangedCommand != null && DataChangedCommand.CanExecute(dataItem))
            {
                DataChangedCommand.Execute(dataItem);
            }
        }

        private void MouseLeftButtonDownHandler(object sender, MouseButtonEventArgs e)
        {
            // Clearing Handled lets a click that the editor has consumed keep routing to its
            // ancestors.
            e.Handled = false;
        }
    }
}
