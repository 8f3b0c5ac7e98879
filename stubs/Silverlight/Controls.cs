// Stand-in for Silverlight's System.Windows.Controls (with the SDK's ValidationSummary): controls
// whose templates are built by ApplyTemplate, focus raised on the element and then its ancestors,
// text boxes with a selection, and buttons whose click a host can raise.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows.Markup;

namespace System.Windows.Controls
{
    public enum Orientation
    {
        Vertical,
        Horizontal
    }

    public class ValidationErrorEventArgs : RoutedEventArgs
    {
    }

    public class TextChangedEventArgs : RoutedEventArgs
    {
    }

    public delegate void TextChangedEventHandler(object sender, TextChangedEventArgs e);

    public class SelectionChangedEventArgs : RoutedEventArgs
    {
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class Control : FrameworkElement
    {
        public static readonly DependencyProperty TemplateProperty =
            DependencyProperty.Register("Template", typeof(ControlTemplate), typeof(Control), null);

        public static readonly DependencyProperty HorizontalContentAlignmentProperty =
            DependencyProperty.Register("HorizontalContentAlignment", typeof(HorizontalAlignment), typeof(Control), null);

        private FrameworkElement templateRoot;
        private Dictionary<string, object> templateNames;

        public ControlTemplate Template
        {
            get { return (ControlTemplate)GetValue(TemplateProperty); }
            set { SetValue(TemplateProperty, value); }
        }

        public HorizontalAlignment HorizontalContentAlignment
        {
            get { return (HorizontalAlignment)GetValue(HorizontalContentAlignmentProperty); }
            set { SetValue(HorizontalContentAlignmentProperty, value); }
        }

        /// <summary>
        /// This value is only stored, and no default theme style is found through it, unlike
        /// Silverlight, which applies one.
        /// </summary>
        protected object DefaultStyleKey { get; set; }

        public event RoutedEventHandler GotFocus;

        public bool ApplyTemplate()
        {
            // A tree once built is kept even after Template is set to another template, unlike
            // Silverlight, which builds the new template on the next ApplyTemplate.
            if (templateRoot != null || Template == null) return false;
            templateNames = new Dictionary<string, object>();
            templateRoot = (FrameworkElement)Template.Content.Build(this, templateNames);
            Adopt(this, templateRoot);
            OnApplyTemplate();
            return true;
        }

        /// <summary>
        /// Any control takes focus and gets true back, unlike Silverlight, which returns false when
        /// the control cannot be focused, for example when it is disabled.
        /// </summary>
        public bool Focus()
        {
            FocusManager.FocusedElement = this;
            for (DependencyObject element = this; element != null; element = ((FrameworkElement)element).Parent)
            {
                Control control = element as Control;
                if (control != null) control.OnGotFocus(new RoutedEventArgs { OriginalSource = this });
            }
            return true;
        }

        protected DependencyObject GetTemplateChild(string childName)
        {
            object child = null;
            if (templateNames != null) templateNames.TryGetValue(childName, out child);
            return child as DependencyObject;
        }

        protected virtual void OnGotFocus(RoutedEventArgs e)
        {
            if (GotFocus != null) GotFocus(this, e);
        }

        internal override IEnumerable<FrameworkElement> VisualChildren
        {
            get { return templateRoot == null ? base.VisualChildren : new[] { templateRoot }; }
        }
    }

    [ContentProperty("Content")]
    public class ContentControl : Control
    {
        public static readonly DependencyProperty ContentProperty =
            DependencyProperty.Register("Content", typeof(object), typeof(ContentControl), new PropertyMetadata(OnContentChanged));

        public object Content
        {
            get { return GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        internal override IEnumerable<FrameworkElement> VisualChildren
        {
            get { return Content is FrameworkElement ? new[] { (FrameworkElement)Content } : base.VisualChildren; }
        }

        private static void OnContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Adopt(d, e.NewValue);
        }
    }

    [ContentProperty("Content")]
    public class UserControl : Control
    {
        private UIElement content;

        public UIElement Content
        {
            get { return content; }
            set { Adopt(this, content = value); }
        }

        internal override IEnumerable<FrameworkElement> VisualChildren
        {
            get { return content is FrameworkElement ? new[] { (FrameworkElement)content } : base.VisualChildren; }
        }
    }

    public class UIElementCollection : Collection<UIElement>
    {
        private readonly FrameworkElement owner;

        internal UIElementCollection(FrameworkElement owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Only insertion sets Parent here, so an item put in by replacement is not adopted and a
        /// removed one keeps its Parent. Silverlight, unlike this stub, sets Parent on replacement
        /// and clears it on removal.
        /// </summary>
        protected override void InsertItem(int index, UIElement item)
        {
            base.InsertItem(index, item);
            FrameworkElement.Adopt(owner, item);
        }
    }

    [ContentProperty("Children")]
    public class Panel : FrameworkElement
    {
        private readonly UIElementCollection children;

        public Panel()
        {
            children = new UIElementCollection(this);
        }

        public UIElementCollection Children
        {
            get { return children; }
        }

        internal override IEnumerable<FrameworkElement> VisualChildren
        {
            get { foreach (UIElement child in children) if (child is FrameworkElement) yield return (FrameworkElement)child; }
        }
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
        public Orientation Orientation { get; set; }
    }

    public class TextBlock : FrameworkElement
    {
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(TextBlock), null);

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public TextWrapping TextWrapping { get; set; }

        public TextAlignment TextAlignment { get; set; }
    }

    public class TextBox : Control
    {
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(TextBox), new PropertyMetadata(OnTextChanged));

        public string Text
        {
            get { return (string)GetValue(TextProperty) ?? string.Empty; }
            set { SetValue(TextProperty, value); }
        }

        public int SelectionStart { get; set; }

        public int SelectionLength { get; set; }

        /// <summary>
        /// Setting it replaces the selection, or inserts at the caret, and leaves the caret after it.
        /// </summary>
        public string SelectedText
        {
            get { return Text.Substring(SelectionStart, SelectionLength); }
            set
            {
                int start = SelectionStart;
                Text = Text.Substring(0, start) + value + Text.Substring(start + SelectionLength);
                Select(start + value.Length, 0);
            }
        }

        public event TextChangedEventHandler TextChanged;

        public void Select(int start, int length)
        {
            SelectionStart = start;
            SelectionLength = length;
        }

        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TextBox textBox = (TextBox)d;
            if (textBox.TextChanged != null) textBox.TextChanged(textBox, new TextChangedEventArgs { OriginalSource = textBox });
        }
    }

    public class ValidationSummary : Control
    {
    }
}

namespace System.Windows.Controls.Primitives
{
    public class ButtonBase : ContentControl
    {
        public event RoutedEventHandler Click;

        protected virtual void OnClick()
        {
            if (Click != null) Click(this, new RoutedEventArgs { OriginalSource = this });
        }

        /// <summary>
        /// What a user's click does: the host and the tests press a button through it.
        /// </summary>
        internal void RaiseClick()
        {
            OnClick();
        }
    }

    public class ToggleButton : ButtonBase
    {
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool?), typeof(ToggleButton), new PropertyMetadata(false));

        public bool? IsChecked
        {
            get { return (bool?)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        protected override void OnClick()
        {
            OnToggle();
            base.OnClick();
        }

        /// <summary>
        /// The value flips between true and false only, so null becomes true. There is no
        /// IsThreeState here, unlike Silverlight, where a three-state button also passes through
        /// null.
        /// </summary>
        protected virtual void OnToggle()
        {
            IsChecked = IsChecked != true;
        }
    }
}

namespace System.Windows.Controls
{
    using System.Windows.Controls.Primitives;

    public class Button : ButtonBase
    {
    }

    public class CheckBox : ToggleButton
    {
    }

    public class RadioButton : ToggleButton
    {
        /// <summary>
        /// This button is checked while other buttons stay checked, unlike Silverlight, which
        /// unchecks the other radio buttons of the same group.
        /// </summary>
        protected override void OnToggle()
        {
            IsChecked = true;
        }
    }
}
