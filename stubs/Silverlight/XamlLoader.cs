// Stand-in for Silverlight's XAML parser (Application.LoadComponent and control templates): builds
// the elements that a XAML file names onto its x:Class instance, by xmlns, with attribute values
// converted to the property's type, events wired to the x:Class's methods, x:Name, x:Key, property
// elements, content, resource dictionaries, styles and templates, {Binding} and {TemplateBinding}.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using System.Xml.Linq;

namespace System.Windows.Markup
{
    /// <summary>
    /// A value that begins with { always goes to ParseMarkup here; the {} prefix that XAML uses to
    /// escape a literal brace is not recognized, unlike Silverlight, which treats the rest as plain
    /// text.
    /// </summary>
    internal static class XamlLoader
    {
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        private const BindingFlags Members = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;

        internal sealed class Template
        {
            internal XElement Content;
            internal Assembly Assembly;

            internal object Build(FrameworkElement templatedParent, Dictionary<string, object> names)
            {
                return new Context { Assembly = Assembly, TemplatedParent = templatedParent, Names = names }.Load(Content, null);
            }
        }

        internal static void LoadComponent(object component, Uri resourceLocator)
        {
            string path = resourceLocator.OriginalString;
            path = path.Substring(path.IndexOf(";component/", StringComparison.Ordinal) + ";component/".Length);
            Context context = new Context { Assembly = component.GetType().Assembly, Component = component, Names = new Dictionary<string, object>() };
            using (Stream stream = context.Assembly.GetManifestResourceStream(path))
                context.Load(XElement.Load(stream), component);
            if (component is FrameworkElement) ((FrameworkElement)component).NameScope = context.Names;
        }

        private sealed class Context
        {
            internal Assembly Assembly;
            internal object Component;
            internal FrameworkElement TemplatedParent;
            internal Dictionary<string, object> Names;

            internal object Load(XElement element, object instance)
            {
                object target = instance ?? Activator.CreateInstance(ResolveType(element.Name));
                if (target is FrameworkElement) ((FrameworkElement)target).TemplatedParent = TemplatedParent;
                foreach (XAttribute attribute in element.Attributes())
                {
                    string name = attribute.Name.LocalName;
                    if (attribute.IsNamespaceDeclaration || attribute.Name == X + "Class" || attribute.Name == X + "Key") continue;
                    if (name == "Name")
                        Names[attribute.Value] = target;
                    EventInfo eventInfo = target.GetType().GetEvent(name);
                    if (eventInfo != null)
                    {
                        MethodInfo handler = Component.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                        eventInfo.AddEventHandler(target, Delegate.CreateDelegate(eventInfo.EventHandlerType, Component, handler));
                    }
                    else
                        SetMember(target, name, Parse(attribute.Value, MemberType(target, name), element));
                }
                if (target is ControlTemplate)
                    ((ControlTemplate)target).Content = new Template { Content = element.Elements().Single(), Assembly = Assembly };
                else if (target is Style)
                    foreach (XElement setter in element.Elements())
                        ((Style)target).Setters.Add(LoadSetter(((Style)target).TargetType, setter));
                else
                    foreach (XElement child in element.Elements())
                    {
                        int dot = child.Name.LocalName.IndexOf('.');
                        if (dot > 0)
                            foreach (XElement item in child.Elements())
                                AddMember(target, child.Name.LocalName.Substring(dot + 1), item);
                        else
                            AddMember(target, target.GetType().GetCustomAttribute<ContentPropertyAttribute>().Name, child);
                    }
                return target;
            }

            private Setter LoadSetter(Type targetType, XElement element)
            {
                DependencyProperty property = (DependencyProperty)targetType.GetField((string)element.Attribute("Property") + "Property", Members).GetValue(null);
                XAttribute value = element.Attribute("Value");
                return new Setter { Property = property, Value = value != null ? Parse(value.Value, property.PropertyType, element) : Load(element.Elements().Single().Elements().Single(), null) };
            }

            /// <summary>
            /// A dictionary takes the item under its x:Key, a list adds it, any other member is set.
            /// </summary>
            private void AddMember(object target, string name, XElement element)
            {
                object value = Load(element, null);
                PropertyInfo property = target.GetType().GetProperty(name);
                object current = property.GetValue(target, null);
                if (current is IDictionary) ((IDictionary)current)[(string)element.Attribute(X + "Key")] = value;
                else if (current is IList && !(current is Array)) ((IList)current).Add(value);
                else SetMember(target, name, value);
            }

            private object Parse(string text, Type type, XElement element)
            {
                // Values are converted here only through a string constructor or
                // Convert.ChangeType with the invariant culture, whereas Silverlight applies the
                // property type's converter.
                if (text.StartsWith("{", StringComparison.Ordinal)) return ParseMarkup(text.Substring(1, text.Length - 2).Trim(), element);
                if (type == typeof(Type)) return ResolveType(ExpandName(text, element));
                type = Nullable.GetUnderlyingType(type) ?? type;
                if (type.IsEnum) return Enum.Parse(type, text);
                if (type == typeof(object) || type == typeof(string)) return text;
                ConstructorInfo fromString = type.GetConstructor(new[] { typeof(string) });
                // Only RelativeSource, Binding and TemplateBinding are told apart here: any other
                // extension, such as StaticResource, comes back as a Binding, while Silverlight
                // looks a StaticResource up in the resources.
                return fromString != null ? fromString.Invoke(new object[] { text }) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }

            /// <summary>
            /// {Binding path, Name=value, ...}, {TemplateBinding path} and {RelativeSource mode}.
            /// </summary>
            private object ParseMarkup(string markup, XElement element)
            {
                int space = markup.IndexOf(' ');
                string kind = space < 0 ? markup : markup.Substring(0, space);
                List<string> arguments = SplitArguments(space < 0 ? string.Empty : markup.Substring(space + 1));
                if (kind == "RelativeSource") return new RelativeSource((RelativeSourceMode)Enum.Parse(typeof(RelativeSourceMode), arguments[0]));
                // TemplateBinding becomes an ordinary Binding to the templated parent in this
                // stub, while in Silverlight it is a template binding expression, not a Binding
                // object.
                Binding binding = new Binding();
                // An unknown element raises InvalidOperationException here, whereas Silverlight
                // reports it as a XamlParseException.
                if (kind == "TemplateBinding") binding.RelativeSource = new RelativeSource(RelativeSourceMode.TemplatedParent);
                foreach (string argument in arguments)
                {
                    int equals = argument.IndexOf('=');
                    if (equals < 0) binding.Path = new PropertyPath(argument);
                    else
                    {
                        string name = argument.Substring(0, equals).Trim();
                        SetMember(binding, name, Parse(argument.Substring(equals + 1).Trim(), MemberType(binding, name), element));
                    }
                }
                return binding;
            }

            private static List<string> SplitArguments(string text)
            {
                List<string> arguments = new List<string>();
                int depth = 0, start = 0;
                for (int i = 0; i <= text.Length; i++)
                {
                    if (i == text.Length || (text[i] == ',' && depth == 0))
                    {
                        if (text.Substring(start, i - start).Trim().Length > 0) arguments.Add(text.Substring(start, i - start).Trim());
                        start = i + 1;
                    }
                    else if (text[i] == '{') depth++;
                    else if (text[i] == '}') depth--;
                }
                return arguments;
            }

            private static XName ExpandName(string qualifiedName, XElement element)
            {
                int colon = qualifiedName.IndexOf(':');
                XNamespace ns = colon < 0 ? element.GetDefaultNamespace() : element.GetNamespaceOfPrefix(qualifiedName.Substring(0, colon));
                return ns + qualifiedName.Substring(colon + 1);
            }

            private Type ResolveType(XName name)
            {
                string ns = name.NamespaceName;
                if (ns.StartsWith("clr-namespace:", StringComparison.Ordinal))
                {
                    string[] parts = ns.Substring("clr-namespace:".Length).Split(';');
                    Assembly assembly = parts.Length > 1 ? Assembly.Load(parts[1].Substring("assembly=".Length)) : Assembly;
                    return assembly.GetType(parts[0] + "." + name.LocalName, true);
                }
                foreach (Assembly assembly in Assemblies(Assembly))
                    foreach (XmlnsDefinitionAttribute definition in assembly.GetCustomAttributes<XmlnsDefinitionAttribute>())
                    {
                        Type type = definition.XmlNamespace == ns ? assembly.GetType(definition.ClrNamespace + "." + name.LocalName) : null;
                        if (type != null) return type;
                    }
                // SelectionChanged is raised here without any added or removed items, whereas
                // Telerik's picker lists the new and old dates in them.
                throw new InvalidOperationException("Unknown XAML element " + name);
            }

            /// <summary>
            /// The assemblies that the application's assembly reaches, the framework's left out.
            /// </summary>
            private static IEnumerable<Assembly> Assemblies(Assembly application)
            {
                Dictionary<string, Assembly> found = new Dictionary<string, Assembly>();
                Stack<Assembly> pending = new Stack<Assembly>();
                pending.Push(application);
                while (pending.Count > 0)
                {
                    Assembly assembly = pending.Pop();
                    if (found.ContainsKey(assembly.FullName)) continue;
                    found[assembly.FullName] = assembly;
                    foreach (AssemblyName reference in assembly.GetReferencedAssemblies())
                        if (!reference.Name.StartsWith("System", StringComparison.Ordinal) && !reference.Name.StartsWith("Microsoft", StringComparison.Ordinal) && reference.Name != "netstandard")
                            pending.Push(Assembly.Load(reference));
                }
                return found.Values;
            }
        }

        private static Type MemberType(object target, string name)
        {
            DependencyProperty property = FindProperty(target, name);
            return property != null ? property.PropertyType : target.GetType().GetProperty(name).PropertyType;
        }

        private static void SetMember(object target, string name, object value)
        {
            DependencyProperty property = FindProperty(target, name);
            if (property != null) ((DependencyObject)target).SetValue(property, value);
            else target.GetType().GetProperty(name).SetValue(target, value, null);
        }

        private static DependencyProperty FindProperty(object target, string name)
        {
            FieldInfo field = target is DependencyObject ? target.GetType().GetField(name + "Property", Members) : null;
            return field != null ? (DependencyProperty)field.GetValue(null) : null;
        }
    }
}
