// Stand-in for the Silverlight plug-in that runs an application in a browser: it creates the
// application's App, raises Startup and prints RootVisual as text, one element a line, indented by
// depth, with its type, x:Name and text. A grid prints its headers and, for each item, each cell's
// text from its column's CreateCellElement followed by the cell's errors. Each input line
// `click NAME` clicks that button and prints the page again.
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SilverlightHost
{
    public static class Host
    {
        public static void Main(string[] args)
        {
            // The application's assemblies are found beside it, as the plug-in finds them in its package.
            string directory = Path.GetDirectoryName(Path.GetFullPath(args[0]));
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                string path = Path.Combine(directory, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(path) ? Assembly.LoadFrom(path) : null;
            };
            Application application = Start(Assembly.LoadFrom(Path.GetFullPath(args[0])));
            Console.Write(Print(application.RootVisual));
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!line.StartsWith("click ", StringComparison.Ordinal)) continue;
                Click(application, line.Substring("click ".Length).Trim());
                Console.Write(Print(application.RootVisual));
            }
        }

        public static Application Start(Assembly assembly)
        {
            Type type = assembly.GetTypes().Single(t => t.IsSubclassOf(typeof(Application)));
            Application application = (Application)Activator.CreateInstance(type);
            application.RaiseStartup();
            return application;
        }

        public static void Click(Application application, string name)
        {
            ((ButtonBase)((FrameworkElement)application.RootVisual).FindName(name)).RaiseClick();
        }

        public static string Print(DependencyObject root)
        {
            StringBuilder text = new StringBuilder();
            Print(text, root, 0);
            return text.ToString();
        }

        private static void Print(StringBuilder text, DependencyObject element, int depth)
        {
            string indent = new string(' ', depth * 2);
            string name = ((FrameworkElement)element).Name;
            text.AppendLine(indent + element.GetType().Name + (string.IsNullOrEmpty(name) ? "" : " " + name) + TextOf(element));
            RadGridView grid = element as RadGridView;
            if (grid != null)
            {
                text.AppendLine(indent + "  |" + string.Concat(grid.Columns.Select(c => " " + (c.Header is TextBlock ? ((TextBlock)c.Header).Text : c.Header) + " |")));
                foreach (object item in (grid.ItemsSource as IEnumerable) ?? new object[0])
                    text.AppendLine(indent + "  |" + string.Concat(grid.Columns.Select(c => TextOf(c.CreateCellElement(new GridViewCell(), item)) + ErrorsOf(item, c) + " |")));
            }
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
                Print(text, VisualTreeHelper.GetChild(element, i), depth + 1);
        }

        private static string TextOf(DependencyObject element)
        {
            object text = element is TextBlock ? ((TextBlock)element).Text : element is TextBox ? ((TextBox)element).Text : element is ContentControl ? ((ContentControl)element).Content as string : null;
            return text == null ? "" : " \"" + text + "\"";
        }

        private static string ErrorsOf(object item, GridViewColumn column)
        {
            INotifyDataErrorInfo info = item as INotifyDataErrorInfo;
            GridViewBoundColumnBase bound = column as GridViewBoundColumnBase;
            if (info == null || bound == null) return "";
            string[] errors = info.GetErrors(bound.DataMemberBinding.Path.Path).Cast<object>().Select(e => e.ToString()).ToArray();
            return errors.Length == 0 ? "" : " [" + string.Join("; ", errors) + "]";
        }
    }
}
