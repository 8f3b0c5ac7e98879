/*
 * Shows up to three radio buttons taken from its template and keeps their check states in step
 * with one selected code. Each slot pairs a code, a nullable check state and a label, and
 * SelectedGroupCode holds the shared selection. Checking a slot copies its code into
 * SelectedGroupCode. A change to SelectedGroupCode or to a slot's code recomputes which slots are
 * checked by comparing codes. OnApplyTemplate looks up the buttons and hides the third one when it
 * has no code, and focus that lands on the panel itself is passed on to the first button.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace PRIBENIA.ProSteward360.Authoring.Controls
{
    [TemplatePart(Name = "PART_ThirdButton", Type = typeof(GridViewRadioButtonPanel))]
    [TemplatePart(Name = "PART_SecondButton", Type = typeof(GridViewRadioButtonPanel))]
    [TemplatePart(Name = "PART_FirstButton", Type = typeof(GridViewRadioButtonPanel))]
    public class GridViewRadioButtonPanel : Control
    {
        /// <summary>
        /// All three code properties and SelectedGroupCode share OnGroupCodePropertyChanged, so a
        /// change to any of them reruns the comparison against the selection.
        /// </summary>
        public static readonly DependencyProperty FirstGroupCodeProperty =
            DependencyProperty.Register("FirstGroupCode", typeof(string), typeof(GridViewRadioButtonPanel),
            new PropertyMetadata(OnGroupCodePropertyChanged));
        /// <summary>
        /// The three check-state properties share OnIsCheckedPropertyChanged; the label properties
        /// have no callback and only feed the template.
        /// </summary>
        public static readonly DependencyProperty FirstIsCheckedProperty =
            DependencyProperty.Register("FirstIsChecked", typeof(bool?), typeof(GridViewRadioButtonPanel),
            new PropertyMetadata(OnIsCheckedPropertyChanged));
        public static readonly DependencyProperty FirstLabelProperty =
            DependencyProperty.Register("FirstLabel", typeof(string), typeof(GridViewRadioButtonPanel), null);
        public static readonly DependencyProperty SecondGroupCodeProperty =
            DependencyProperty.Register("SecondGroupCode", typeof(string), typeof(GridViewRadioButtonPanel),
            new PropertyMetadata(OnGroupCodePropertyChanged));
        public static readonly DependencyProperty SecondIsCheckedProperty =
            DependencyProperty.Register("SecondIsChecked", typeof(bool?), typeof(GridViewRadioButtonPanel),
            new PropertyMetadata(OnIsCheckedPropertyChanged));
        public static readonly DependencyProperty SecondLabelProperty =
            DependencyProperty.Register("SecondLabel", typeof(string), typeof(GridViewRadioButtonPanel), null);
        public static readonly DependencyProperty SelectedGroupCodeProperty =
            DependencyProperty.Register("SelectedGroupCode", typeof(string), typeof(GridViewRadioButtonPanel),
            new PropertyMetadata(OnGroupCodePropertyChanged));
        public static readonly DependencyProperty ThirdGroupCodeProperty =
            DependencyProperty.Register("ThirdGroupCode", typeof(string), typeof(GridViewRadioButtonPanel),
            new PropertyMetadata(OnGroupCodePropertyChanged));
        public static readonly DependencyProperty ThirdIsCheckedProperty =
            DependencyProperty.Register("ThirdIsChecked", typeof(bool?), typeof(GridViewRadioButtonPanel),
            new PropertyMetadata(OnIsCheckedPropertyChanged));
        public static readonly DependencyProperty ThirdLabelProperty =
            DependencyProperty.Register("ThirdLabel", typeof(string), typeof(GridViewRadioButtonPanel), null);
        /// <summary>
        /// Template parts stay null when the template lacks the part or it is not a RadioButton,
        /// and each use checks for null first.
        /// </summary>
        private System.Windows.Controls.RadioButton firstButton;
        /// <summary>
        /// Set when focus arriving on the panel is forwarded to the first button, and cleared on
        /// the next arrival on the panel itself.
        /// </summary>
        private bool isFocusWithin;
        private System.Windows.Controls.RadioButton secondButton;
        private System.Windows.Controls.RadioButton thirdButton;

        public GridViewRadioButtonPanel()
        {
            DefaultStyleKey = typeof(GridViewRadioButtonPanel);
            // Outside the designer, a panel with no explicit Style takes the application resource
            // keyed GridViewRadioButtonPanelStyle; the as-cast leaves Style null if that resource
            // is not a Style.
            if (!DesignerProperties.IsInDesignTool)
            {
                if (Style == null)
                {
                    Style = Application.Current.Resources["GridViewRadioButtonPanelStyle"] as Style;
                }
            }
        }

        public string FirstGroupCode
        {
            get { return (string)GetValue(FirstGroupCodeProperty); }
            set { SetValue(FirstGroupCodeProperty, value); }
        }

        public bool? FirstIsChecked
        {
            get { return (bool?)GetValue(FirstIsCheckedProperty); }
            set { SetValue(FirstIsCheckedProperty, value); }
        }

        public string FirstLabel
        {
            get { return (string)GetValue(FirstLabelProperty); }
            set { SetValue(FirstLabelProperty, value); }
        }

        public string SecondGroupCode
        {
            get { return (string)GetValue(SecondGroupCodeProperty); }
            set { SetValue(SecondGroupCodeProperty, value); }
        }

        public bool? SecondIsChecked
        {
            get { return (bool?)GetValue(SecondIsCheckedProperty); }
            set { SetValue(SecondIsCheckedProperty, value); }
        }

        public string SecondLabel
        {
            get { return (string)GetValue(SecondLabelProperty); }
            set { SetValue(SecondLabelProperty, value); }
        }

        public string SelectedGroupCode
        {
            get { return (string)GetValue(SelectedGroupCodeProperty); }
            set { SetValue(SelectedGroupCodeProperty, value); }
        }

        public string ThirdGroupCode
        {
            get { return (string)GetValue(ThirdGroupCodeProperty); }
            set { SetValue(ThirdGroupCodeProperty, value); }
        }

        public bool? ThirdIsChecked
        {
            get { return (bool?)GetValue(ThirdIsCheckedProperty); }
            set { SetValue(ThirdIsCheckedProperty, value); }
        }

        public string ThirdLabel
        {
            get { return (string)GetValue(ThirdLabelProperty); }
            set { SetValue(ThirdLabelProperty, value); }
        }

        internal System.Windows.Controls.RadioButton FirstButton
        {
            get
            {
                return this.firstButton;
            }
            set
            {
                if (value != this.firstButton)
                {
                    this.firstButton = value;
                }
            }
        }

        internal System.Windows.Controls.RadioButton SecondButton
        {
            get
            {
                return this.secondButton;
            }
            set
            {
                if (value != this.secondButton)
                {
                    this.secondButton = value;
                }
            }
        }

        internal System.Windows.Controls.RadioButton ThirdButton
        {
            get
            {
                return this.thirdButton;
            }
            set
            {
                if (value != this.thirdButton)
                {
                    this.thirdButton = value;
                }
            }
        }

        /// <summary>
        /// Runs each time a template is applied, replacing the button references. The third
        /// button's visibility is decided only here, so setting ThirdGroupCode afterwards does not
        /// show or hide it.
        /// </summary>
        public override void OnApplyTemplate()
        {
            FirstButton = GetTemplateChild("PART_FirstButton") as RadioButton;
            SecondButton = GetTemplateChild("PART_SecondButton") as RadioButton;
            ThirdButton = GetTemplateChild("PART_ThirdButton") as RadioButton;  
            this.SetThirdButtonVisibility();
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);

            // Only focus landing on the panel itself counts; focus on a child button arrives with
            // that button as OriginalSource and leaves the flag alone. Successive arrivals
            // alternate: one forwards focus to the first button and sets the flag, the next clears
            // it and keeps focus on the panel, and a missing first button always clears it.
            if (e.OriginalSource == this)
            {
                // focus was received by the panel from other control
                if (!this.isFocusWithin && this.FirstButton != null)
                {
                    this.isFocusWithin = true;
                    this.FirstButton.Focus();
                }
                else
                {
                    this.isFocusWithin = false;
                }
            }
        }

        /// <summary>
        /// Works with OnIsCheckedPropertyChanged in a loop that settles because dependency property
        /// callbacks fire only on real changes. Example with codes A, B, C and selection A:
        /// checking the second slot sets SelectedGroupCode to B, and this method then sets First
        /// false, Second true (unchanged, so no callback) and Third false, and false values start
        /// nothing further.
        /// </summary>
        static private void OnGroupCodePropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            GridViewRadioButtonPanel panel = target as GridViewRadioButtonPanel;
            bool noSelectedCode = string.IsNullOrEmpty(panel.SelectedGroupCode);

            // A new non-empty selection recomputes all three slots; two slots sharing a code would
            // both end up checked.
            if (args.Property == GridViewRadioButtonPanel.SelectedGroupCodeProperty && !noSelectedCode)
            {
                panel.FirstIsChecked = panel.FirstGroupCode == panel.SelectedGroupCode;
                panel.SecondIsChecked = panel.SecondGroupCode == panel.SelectedGroupCode;
                panel.ThirdIsChecked = panel.ThirdGroupCode == panel.SelectedGroupCode;
            }
            else if (!noSelectedCode)
            {
                if (args.Property == GridViewRadioButtonPanel.FirstGroupCodeProperty)
                {
                    panel.FirstIsChecked = panel.FirstGroupCode == panel.SelectedGroupCode;
                }
                else if (args.Property == GridViewRadioButtonPanel.SecondGroupCodeProperty)
                {
                    panel.SecondIsChecked = panel.SecondGroupCode == panel.SelectedGroupCode;
                }
                else if (args.Property == GridViewRadioButtonPanel.ThirdGroupCodeProperty)
                {
                    panel.ThirdIsChecked = panel.ThirdGroupCode == panel.SelectedGroupCode;
                }
            }
            else
            {
                // An empty or null selection unchecks every slot, whichever property changed.
                panel.FirstIsChecked = false;
                panel.SecondIsChecked = false;
                panel.ThirdIsChecked = false;
            }
        }

        static private void OnIsCheckedPropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            GridViewRadioButtonPanel panel = target as GridViewRadioButtonPanel;

            // Only a change to true picks a selection; false or null leaves SelectedGroupCode as
            // it is. A slot with an empty code passes that empty value on, which unchecks all
            // slots through the empty-selection branch if SelectedGroupCode actually changes.
            if ((bool?)args.NewValue == true)
            {
                if (args.Property == GridViewRadioButtonPanel.FirstIsCheckedProperty)
                {
                    panel.SelectedGroupCode = panel.FirstGroupCode;
                }
                else if (args.Property == GridViewRadioButtonPanel.SecondIsCheckedProperty)
                {
                    panel.SelectedGroupCode = panel.SecondGroupCode;
                }
                else if (args.Property == GridViewRadioButtonPanel.ThirdIsCheckedProperty)
                {
                    panel.SelectedGroupCode = panel.ThirdGroupCode;
                }
            }
        }

        /// <summary>
        /// With no third code the third button collapses and the second loses its 5-unit right
        /// margin, so no gap trails the last visible button. Nothing happens until both parts
        /// exist.
        /// </summary>
        private void SetThirdButtonVisibility()
        {
            if (this.SecondButton != null && this.ThirdButton != null)
            {
                if (string.IsNullOrEmpty(this.ThirdGroupCode))
                {
                    this.SecondButton.Margin = new Thickness(0d);
                    this.ThirdButton.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.SecondButton.Margin = new Thickness(0d, 0d, 5d, 0d);
                    this.ThirdButton.Visibility = Visibility.Visible;
                }
            }
        }
    }
}
