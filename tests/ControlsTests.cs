/*
 * Tests for the authoring grid and panel controls, run inside the hosted application so that style
 * lookups in the application resources resolve. Each test builds a control or column, drives it
 * with property sets, simulated clicks, menu commands or mouse events, and then checks the control
 * state and the bound item. The Command test double records what the controls execute, and its
 * Enabled flag lets a test check that a disabled command stops further executions. The layout test
 * saves one grid's settings through the custom property provider and restores them into fresh
 * grids.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using PRIBENIA.ProSteward360.Authoring.Controls;
using PRIBENIA.ProSteward360.Authoring.PortableLibrary.Authoring.DataContracts;
using RadControlsSilverlightApp3;
using SilverlightHost;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Xunit;

namespace Tests
{
    public class ControlsTests
    {
        /// <summary>
        /// Test double that records each Execute parameter in call order. Execute adds to the list
        /// whether or not Enabled is set, so a count that stays the same after disabling shows that
        /// the caller checked CanExecute first. CanExecuteChanged ignores subscribers, so changing
        /// Enabled notifies no one.
        /// </summary>
        private class Command : ICommand
        {
            public readonly List<object> Executed = new List<object>();
            public bool Enabled = true;

            public event EventHandler CanExecuteChanged { add { } remove { } }

            public bool CanExecute(object parameter) { return Enabled; }

            public void Execute(object parameter) { Executed.Add(parameter); }
        }

        /// <summary>
        /// xUnit builds a new instance for each test, so the application is started before every
        /// test. Application.Current and its resources are then in place for the Resource helper
        /// and for the styles the controls pick up.
        /// </summary>
        public ControlsTests()
        {
            Host.Start(typeof(App).Assembly);
        }

        /// <summary>
        /// The tests compare results with Assert.Same, so a control must hold the exact style
        /// instance from the application resources, not an equal copy.
        /// </summary>
        private static object Resource(string key)
        {
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// Single throws when no menu item, or more than one, has the given header. The cast means
        /// every header must be a string.
        /// </summary>
        private static void Click(RadContextMenu menu, string header)
        {
            menu.Items.Cast<RadMenuItem>().Single(i => (string)i.Header == header).RaiseClick();
        }

        [Fact]
        public void RadioButtonPanelKeepsItsButtonsAndCodeInStep()
        {
            // Only the first two codes are set, so the third button is expected to be collapsed
            // (checked below). The style must come from the application resources before
            // ApplyTemplate can build the three named parts.
            var panel = new GridViewRadioButtonPanel { FirstGroupCode = "A", SecondGroupCode = "B", FirstLabel = "First" };
            Assert.Same(Resource("GridViewRadioButtonPanelStyle"), panel.Style);
            Assert.True(panel.ApplyTemplate());
            var buttons = ((Panel)VisualTreeHelper.GetChild(panel, 0)).Children.Cast<RadioButton>().ToArray();
            Assert.Equal(new[] { "PART_FirstButton", "PART_SecondButton", "PART_ThirdButton" }, buttons.Select(b => b.Name));
            Assert.Equal("First", buttons[0].Content);
            Assert.Equal(Visibility.Collapsed, buttons[2].Visibility);

            // Setting the selected code checks only the button whose code matches it. Here "B"
            // gives false, true, false.
            panel.SelectedGroupCode = "B";
            Assert.Equal(new bool?[] { false, true, false }, buttons.Select(b => b.IsChecked));
            // An empty code matches no button, so all three IsChecked flags read false.
            panel.SelectedGroupCode = "";
            Assert.Equal(new bool?[] { false, false, false }, new[] { panel.FirstIsChecked, panel.SecondIsChecked, panel.ThirdIsChecked });
            // Clicking a button writes that button's code back into SelectedGroupCode.
            buttons[1].RaiseClick();
            Assert.Equal("B", panel.SelectedGroupCode);
            // The selected code is still "B". Moving the second button to "C" means it no longer
            // matches, so it unchecks.
            panel.SecondGroupCode = "C";
            Assert.False(panel.SecondIsChecked);
            // The first flag is already false, so clearing it leaves the selected code unchanged.
            panel.FirstIsChecked = false;
            Assert.Equal("B", panel.SelectedGroupCode);

            // Focus set on the panel is expected to land on its first button.
            panel.Focus();
            Assert.Same(buttons[0], FocusManager.GetFocusedElement());

            // Setting only the third code is enough to make the third button visible.
            var threeCodes = new GridViewRadioButtonPanel { ThirdGroupCode = "C" };
            threeCodes.ApplyTemplate();
            Assert.Equal(Visibility.Visible, ((Panel)VisualTreeHelper.GetChild(threeCodes, 0)).Children[2].Visibility);
        }

        [Fact]
        public void DataColumnStylesCellsByTypeAndWrapsItsHeader()
        {
            var item = new CompositionSearchCriteria { MATERIAL_SHORT_NAME = "Iron", ShortName = 4, TMSP_LAST_UPDT = new DateTime(2026, 1, 2) };
            // Maps each bound property to the cell style the column must pick for its type. The
            // string property gets the left style, the date the plain style, and the integer
            // ShortName the right style.
            var styles = new Dictionary<string, string> { { "MATERIAL_SHORT_NAME", "AuthGridViewCellStyleLeft" }, { "TMSP_LAST_UPDT", "AuthGridViewCellStyle" }, { "ShortName", "AuthGridViewCellStyleRight" } };
            foreach (var style in styles)
            {
                var column = new AuthGridViewDataColumn { Header = "Column", DataMemberBinding = new Binding(style.Key) };
                var cell = new GridViewCell();
                // The display element is a TextBlock showing the value's ToString text, and the
                // next line checks this by reflection.
                var text = (TextBlock)column.CreateCellElement(cell, item);
                Assert.Equal(typeof(CompositionSearchCriteria).GetProperty(style.Key).GetValue(item).ToString(), text.Text);
                Assert.Same(Resource(style.Value), column.CellStyle);
                // The column's chosen style is also applied to the cell it was given.
                Assert.Same(column.CellStyle, cell.Style);
                Assert.True(column.EditTriggers.HasFlag(GridViewEditTriggers.CellClick));
                // The string header is replaced by a wrapping, centred TextBlock, yet
                // GetColumnHeader still returns the original text.
                var header = Assert.IsType<TextBlock>(column.Header);
                Assert.Equal(TextWrapping.Wrap, header.TextWrapping);
                Assert.Equal(TextAlignment.Center, header.TextAlignment);
                Assert.Equal("Column", column.GetColumnHeader());
            }
            // Checks that the right style really right-aligns cell content, not just that it is
            // assigned.
            Assert.Equal(HorizontalAlignment.Right, new GridViewCell { Style = (Style)Resource("AuthGridViewCellStyleRight") }.HorizontalContentAlignment);
            // With no header set, GetColumnHeader falls back to the UniqueName.
            Assert.Equal("Unique", new AuthGridViewDataColumn { UniqueName = "Unique" }.GetColumnHeader());
        }

        [Fact]
        public void TextEditorMenuCutsCopiesPastesAndInsertsWhileTheGridKeepsTheEdit()
        {
            var item = new CompositionSearchCriteria { MATERIAL_SHORT_NAME = "Iron" };
            var grid = new AuthGridView();
            // The column must belong to a grid so that the editor's menu can switch that grid's
            // ActionOnLostFocus.
            var column = new AuthGridViewDataColumn { DataMemberBinding = new Binding("MATERIAL_SHORT_NAME"), DataChangedCommand = new Command() };
            grid.Columns.Add(column);
            var editor = (TextBox)column.CreateCellEditElement(new GridViewCell(), item);
            var menu = RadContextMenu.GetContextMenu(editor);
            // A text editor gets three clipboard entries followed by five insertable characters.
            Assert.Equal(new[] { "Cut", "Copy", "Paste", "°", "±", "µ", "≤", "≥" }, menu.Items.Cast<RadMenuItem>().Select(i => i.Header));

            // While the menu is open the grid must not act on lost focus, because clicking the
            // menu would otherwise commit and close the edit. Closing the menu restores
            // CommitEdit, as checked below.
            menu.IsOpen = true;
            Assert.Equal(ActionOnLostFocus.None, grid.ActionOnLostFocus);
            // Trace: Cut removes "Ir" from "Iron", leaving "on" with "Ir" on the clipboard. Paste
            // at the caret gives "Iron", and "≤" gives "Ir≤on". Copy of the first two characters
            // keeps "Ir" on the clipboard, and "°" replaces that selection, giving "°≤on".
            editor.Select(0, 2);
            Click(menu, "Cut");
            Assert.Equal("on", item.MATERIAL_SHORT_NAME);
            Click(menu, "Paste");
            Click(menu, "≤");
            editor.Select(0, 2);
            Click(menu, "Copy");
            Click(menu, "°");
            Assert.Equal("°≤on", item.MATERIAL_SHORT_NAME);
            Assert.Equal("Ir", Clipboard.GetText());
            menu.IsOpen = false;
            Assert.Equal(ActionOnLostFocus.CommitEdit, grid.ActionOnLostFocus);

            // Four executions: Cut, Paste, "≤" and "°" each changed the text, while Copy did not.
            // Each execution passes the edited item.
            Assert.Equal(4, ((Command)column.DataChangedCommand).Executed.Count);
            Assert.All(((Command)column.DataChangedCommand).Executed, e => Assert.Same(item, e));
            ((Command)column.DataChangedCommand).Enabled = false;
            // With the command disabled, a text change adds no execution.
            editor.Text = "Tin";
            Assert.Equal(4, ((Command)column.DataChangedCommand).Executed.Count);
        }

        [Fact]
        public void DatePickerEditorIsStyledAndGetsTheMenuWithoutSpecialCharacters()
        {
            var item = new CompositionSearchCriteria { TMSP_LAST_UPDT = new DateTime(2026, 1, 2) };
            var command = new Command();
            // MultiLineEditEnabled is on here, which the mouse check at the end depends on.
            var column = new AuthGridViewDataColumn { DataMemberBinding = new Binding("TMSP_LAST_UPDT"), DataChangedCommand = command, MultiLineEditEnabled = true };
            new AuthGridView().Columns.Add(column);
            // A date member gets a RadDatePicker editor, using the shared style.
            var picker = (RadDatePicker)column.CreateCellEditElement(new GridViewCell(), item);
            Assert.Same(Resource("RadDateTimePickerStyle"), picker.Style);
            Assert.Equal(SelectionOnFocus.Unchanged, picker.SelectionOnFocus);
            var menu = RadContextMenu.GetContextMenu(picker);
            // Date editors get only the clipboard entries, without the special characters.
            Assert.Equal(new[] { "Cut", "Copy", "Paste" }, menu.Items.Cast<RadMenuItem>().Select(i => i.Header));
            var textBox = picker.FindChildByType<RadWatermarkTextBox>();
            Assert.Equal(item.TMSP_LAST_UPDT.ToString(), textBox.Text);
            // Cutting the whole date text empties the inner text box.
            textBox.Select(0, textBox.Text.Length);
            Click(menu, "Cut");
            Assert.Equal(string.Empty, textBox.Text);

            // The new SelectedValue flows back to the item. Single shows that this is the first
            // execution, so emptying the text by Cut did not run the command.
            picker.SelectedValue = new DateTime(2026, 3, 4);
            Assert.Equal(new DateTime(2026, 3, 4), item.TMSP_LAST_UPDT);
            Assert.Same(item, Assert.Single(command.Executed));

            // With MultiLineEditEnabled on, a left button press on the picker clears Handled. With
            // it off, a newly created editor leaves Handled set.
            var press = new MouseButtonEventArgs { Handled = true };
            picker.RaiseMouseLeftButtonDown(press);
            Assert.False(press.Handled);
            column.MultiLineEditEnabled = false;
            press.Handled = true;
            column.CreateCellEditElement(new GridViewCell(), item).RaiseMouseLeftButtonDown(press);
            Assert.True(press.Handled);
        }

        [Fact]
        public void CheckBoxColumnRunsItsCommandOnEachToggle()
        {
            var item = new CompositionSearchCriteria();
            var command = new Command();
            // The checkbox column binds IsDirty and picks up the plain cell style and the mouse
            // click edit trigger.
            var column = new AuthGridViewCheckBoxColumn { Header = "Dirty", DataMemberBinding = new Binding("IsDirty"), CheckChangedCommand = command };
            Assert.Same(Resource("AuthGridViewCellStyle"), column.CellStyle);
            Assert.Equal("Dirty", column.GetColumnHeader());
            Assert.True(column.EditTriggers.HasFlag(GridViewEditTriggers.MouseClick));
            var checkBox = (CheckBox)column.CreateCellEditElement(new GridViewCell(), item);
            // Three toggles go false, true, false, true, so the item ends dirty and the command
            // runs once per toggle with the item.
            checkBox.RaiseClick();
            checkBox.RaiseClick();
            checkBox.RaiseClick();
            Assert.True(item.IsDirty);
            Assert.Equal(new object[] { item, item, item }, command.Executed);
            command.Enabled = false;
            // Once disabled, a fourth toggle does not run the command.
            checkBox.RaiseClick();
            Assert.Equal(3, command.Executed.Count);
        }

        [Fact]
        public void GridLayoutRestoresWithoutRaisingTheFrozenCountChange()
        {
            // Builds identical grids whose columns are ShortName at index 0 and
            // MATERIAL_SHORT_NAME at index 1, so saved settings can be matched between them.
            Func<AuthGridView> grid = () =>
            {
                var g = new AuthGridView();
                g.Columns.Add(new AuthGridViewDataColumn { DataMemberBinding = new Binding("ShortName") });
                g.Columns.Add(new AuthGridViewDataColumn { DataMemberBinding = new Binding("MATERIAL_SHORT_NAME") });
                return g;
            };
            var source = grid();
            // Swaps the display order, widens only the second column, groups by it descending and
            // freezes one column. These are the values the restore must reproduce.
            source.Columns[0].DisplayIndex = 1;
            source.Columns[1].DisplayIndex = 0;
            source.Columns[1].Width = new GridViewLength(120);
            source.GroupDescriptors.Add(new ColumnGroupDescriptor { Column = source.Columns["MATERIAL_SHORT_NAME"], SortDirection = ListSortDirection.Descending });
            source.FrozenColumnCount = 1;

            var target = grid();
            int raised = 0, groupChanges = 0;
            target.FrozenColumnCountChanged += (s, e) => raised++;
            // This group is added before initialisation so the test can check that
            // InitializeObject removes existing groups.
            target.GroupDescriptors.Add(new ColumnGroupDescriptor { Column = target.Columns[0] });
            var provider = new GridViewCustomPropertyProvider();
            provider.InitializeObject(target);
            Assert.Empty(target.GroupDescriptors);
            // The counter is attached after the clear, so it counts only changes made by the
            // restore. Exactly one change is expected.
            target.GroupDescriptors.CollectionChanged += (s, e) => groupChanges++;
            // Each custom property is read from the source grid and written into the target grid.
            foreach (var property in provider.GetCustomProperties())
                provider.RestoreValue(property, target, provider.ProvideValue(property, source));

            Assert.Equal(new[] { 1, 0 }, target.Columns.Select(c => c.DisplayIndex));
            // The first column keeps the default width, and only the second takes the saved 120.
            Assert.Equal(new[] { new GridViewLength(), new GridViewLength(120) }, target.Columns.Select(c => c.Width));
            var descriptor = Assert.Single(target.GroupDescriptors);
            // The restored group refers to the target's own column, not the source's column
            // object.
            Assert.Same(target.Columns[1], descriptor.Column);
            Assert.Equal(ListSortDirection.Descending, descriptor.SortDirection);
            Assert.Equal(1, groupChanges);
            Assert.Equal(1, target.FrozenColumnCount);
            // The frozen count is restored without raising FrozenColumnCountChanged, while a later
            // direct set does raise it.
            Assert.Equal(0, raised);

            target.FrozenColumnCount = 2;
            Assert.Equal(1, raised);

            // A saved column that the grid no longer holds is skipped; the others still restore.
            var shrunk = grid();
            // Removes the MATERIAL_SHORT_NAME column. The remaining ShortName column still takes
            // its saved display index 1, the saved group is dropped, and the frozen count still
            // restores to 1.
            shrunk.Columns.RemoveAt(1);
            foreach (var property in provider.GetCustomProperties())
                provider.RestoreValue(property, shrunk, provider.ProvideValue(property, source));
            Assert.Equal(1, Assert.Single(shrunk.Columns).DisplayIndex);
            Assert.Empty(shrunk.GroupDescriptors);
            Assert.Equal(1, shrunk.FrozenColumnCount);
        }
    }
}
