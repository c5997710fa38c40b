// Stand-in for Silverlight's XAML reader: builds the stand-in's elements from a XAML file.
// Whatever the stand-in does not hold (layout, fonts, styles, theme resources) is read past.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;

namespace System.Windows
{
    internal class XamlLoader
    {
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        readonly object component;
        readonly Dictionary<string, object> names = new Dictionary<string, object>();

        XamlLoader(object component)
        {
            this.component = component;
        }

        public static void Load(object component, Stream xaml)
        {
            new XamlLoader(component).Fill(component, XDocument.Load(xaml).Root);
        }

        // The root element's type for a page's XAML, as the frame creates it.
        public static string ClassOf(Stream xaml)
        {
            return (string)XDocument.Load(xaml).Root.Attribute(X + "Class");
        }

        void Fill(object target, XElement element)
        {
            if (target is DependencyObject dependencyObject)
                dependencyObject.NameScope = names;
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
                SetAttribute(target, element, attribute);
            foreach (XElement child in element.Elements())
            {
                string local = child.Name.LocalName;
                int dot = local.IndexOf('.');
                if (dot > 0)
                {
                    // A property element: its children go into the property's collection or value.
                    var property = target.GetType().GetProperty(local.Substring(dot + 1));
                    foreach (XElement item in child.Elements())
                    {
                        object value = Create(item);
                        if (property == null || value == null)
                            continue;
                        object current = property.GetValue(target);
                        if (current is IDictionary dictionary)
                            dictionary[(string)item.Attribute(X + "Key") ?? (string)item.Attribute(X + "Name")] = value;
                        else if (current is IList list)
                            list.Add(value);
                        else
                            property.SetValue(target, value);
                    }
                }
                else
                {
                    object value = Create(child);
                    if (value == null)
                        continue;
                    if (target.GetType().GetProperty("Children")?.GetValue(target) is IList children)
                        children.Add(value);
                    else if (target is Controls.ContentControl control)
                        control.Content = value;
                }
            }
        }

        void SetAttribute(object target, XElement element, XAttribute attribute)
        {
            // An attribute matching no x:Name, event, writable property or found Set method falls
            // through every branch and is ignored, whereas Silverlight's reader throws on a
            // property it cannot find.
            string local = attribute.Name.LocalName;
            int dot = local.IndexOf('.');
            if (attribute.Name == X + "Name")
            {
                names[attribute.Value] = target;
                target.GetType().GetProperty("Name")?.SetValue(target, attribute.Value);
            }
            else if (attribute.Name.Namespace == X || attribute.Value.StartsWith("{"))
            {
                // x:Class, x:Key and markup extensions such as {StaticResource} draw nothing here.
            }
            else if (dot > 0)
            {
                // An attached property, Owner.Property, is set where the owner has it.
                XNamespace ns = attribute.Name.Namespace == XNamespace.None ? element.GetDefaultNamespace() : attribute.Name.Namespace;
                var setter = TypeOf(ns, local.Substring(0, dot))?.GetMethod("Set" + local.Substring(dot + 1));
                setter?.Invoke(null, new[] { target, Convert(attribute.Value, setter.GetParameters()[1].ParameterType) });
            }
            else if (target.GetType().GetEvent(local) is Reflection.EventInfo e)
            {
                e.AddEventHandler(target, Delegate.CreateDelegate(e.EventHandlerType, component, attribute.Value));
            }
            else if (target.GetType().GetProperty(local) is Reflection.PropertyInfo property && property.CanWrite)
            {
                property.SetValue(target, Convert(attribute.Value, property.PropertyType));
            }
        }

        object Create(XElement element)
        {
            // A type this stub does not define gives null, and the caller skips that element with
            // all under it, whereas Silverlight's reader throws on an unknown element.
            Type type = TypeOf(element.Name.Namespace, element.Name.LocalName);
            if (type == null)
                return null;
            object value = Activator.CreateInstance(type);
            Fill(value, element);
            return value;
        }

        static Type TypeOf(XNamespace ns, string name)
        {
            var assembly = typeof(Application).Assembly;
            if (ns.NamespaceName.StartsWith("clr-namespace:"))
                return assembly.GetType(ns.NamespaceName.Substring(14).Split(';')[0] + "." + name);
            return assembly.GetExportedTypes().FirstOrDefault(t => t.Name == name && t.Namespace.StartsWith("System.Windows"));
        }

        static object Convert(string text, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(string) || type == typeof(object))
                return text;
            if (type == typeof(ImageSource))
                return new BitmapImage(new Uri(text, UriKind.RelativeOrAbsolute));
            if (type == typeof(TimeSpan))
                return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
