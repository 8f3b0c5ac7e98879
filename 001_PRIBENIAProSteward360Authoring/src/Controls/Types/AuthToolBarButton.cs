/*
 * Decides whether one named toolbar element is Visible or Collapsed, given a ToolbarButtons flag
 * set and the element's name passed as the converter parameter. ToolbarButtons groups the buttons
 * into bit flags. ToolbarButtonVisibilityConverter checks the bit of the group the named element
 * belongs to. A separator is shown only when both groups it is checked against are present.
 * Conversion works in one direction only.
 */
namespace PRIBENIA.ProSteward360.Authoring.Controls.Types
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    /// <summary>
    /// Each member is a separate bit, so groups combine with |; All is 127, which is all seven
    /// bits.
    /// </summary>
    [Flags]
    public enum ToolbarButtons
    {
        None = 0,
        Add = 1,
        Insert = 2,
        Delete = 4,
        Copy = 8,
        CutPaste = 16,
        SortFilter = 32,
        PrintExport = 64,
        All = Add | Insert | Delete | Copy | CutPaste | SortFilter | PrintExport
    }

    public class ToolbarButtonVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The bound value must be a boxed ToolbarButtons or its underlying int; a null or any
            // other type makes this unboxing cast throw.
            var toolbarButtons = (ToolbarButtons)value;

            // All and None are settled before the parameter is read, so they decide every element,
            // separators included.
            if (toolbarButtons == ToolbarButtons.All)
            {
                return Visibility.Visible;
            }

            if (toolbarButtons == ToolbarButtons.None)
            {
                return Visibility.Collapsed;
            }

            // A missing or non-string parameter, or a name not listed below, falls through to
            // Visible.
            if (parameter is string)
            {
                switch (parameter as string)
                {
                    case "AddButton":
                        {
                            return toolbarButtons.HasFlag(ToolbarButtons.Add) ? Visibility.Visible : Visibility.Collapsed;
                        }
                    case "InsertButton":
                        {
                            return toolbarButtons.HasFlag(ToolbarButtons.Insert) ? Visibility.Visible : Visibility.Collapsed;
                        }
                    case "DeleteButton":
                        {
                            return toolbarButtons.HasFlag(ToolbarButtons.Delete) ? Visibility.Visible : Visibility.Collapsed;
                        }
                    case "Separator0":
                        {
                            // Shown only when at least one of Add, Insert, Delete and at least one
                            // of Copy, CutPaste are set: Add|Copy (9) gives 9&7=1 and 9&24=8, so
                            // Visible; Add|SortFilter (33) gives 33&24=0, so Collapsed.
                            return ((toolbarButtons & (ToolbarButtons.Add | ToolbarButtons.Insert | ToolbarButtons.Delete)) != 0) &&
                                            ((toolbarButtons & (ToolbarButtons.Copy | ToolbarButtons.CutPaste)) != 0) ?
                                            Visibility.Visible : Visibility.Collapsed;
                        }
                    // Cut and Paste share the single CutPaste bit, so they always appear or vanish
                    // together.
                    case "CutButton":
                    case "PasteButton":
                        {
                            return toolbarButtons.HasFlag(ToolbarButtons.CutPaste) ? Visibility.Visible : Visibility.Collapsed;
                        }
                    case "CopyButton":
                        {
                            return toolbarButtons.HasFlag(ToolbarButtons.Copy) ? Visibility.Visible : Visibility.Collapsed;
                        }
                    case "Separator1":
                        {
                            // Needs Copy or CutPaste together with SortFilter; unlike Separator0
                            // it ignores the Add, Insert and Delete bits.
                            return ((toolbarButtons & (ToolbarButtons.Copy | ToolbarButtons.CutPaste)) != 0) && toolbarButtons.HasFlag(ToolbarButtons.SortFilter) ? Visibility.Visible : Visibility.Collapsed;
                        }
                    case "SortButton":
                    case "FilterButton":
                        {
                            return toolbarButtons.HasFlag(ToolbarButtons.SortFilter) ? Visibility.Visible : Visibility.Collapsed;
                        }
                    case "Separator2":
                        {
                            // Needs both SortFilter and PrintExport; for example Copy|PrintExport
                            // (72) collapses it.
                            return toolbarButtons.HasFlag(ToolbarButtons.SortFilter) && toolbarButtons.HasFlag(ToolbarButtons.PrintExport) ? Visibility.Visible : Visibility.Collapsed;
                        }
                    case "PrintButton":
                    case "PrintPreviewButton":
                    case "ExportButton":
                        {
                            return toolbarButtons.HasFlag(ToolbarButtons.PrintExport) ? Visibility.Visible : Visibility.Collapsed;
                        }
                }
            }

            return Visibility.Visible;
        }

        /// <summary>
        /// Only one-way bindings are supported; any binding that writes a value back throws here.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
