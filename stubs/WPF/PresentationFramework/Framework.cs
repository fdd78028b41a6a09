// Run-time stand-in of the WPF framework types the program uses (Mono has no WPF): framework elements
// with their laid-out size, the 3D viewport as the holder of its camera and visuals, a text block, and a
// XAML writer and reader that copy an element tree through XML (see XamlWriter).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Xml;
using System.Xml.Linq;

namespace System.Windows
{
    public class FrameworkElement : UIElement
    {
        public double ActualWidth => RenderSize.Width;
        public double ActualHeight => RenderSize.Height;
        public Cursor Cursor { get; set; }
    }
}

namespace System.Windows.Controls
{
    public class Viewport3D : FrameworkElement
    {
        public Camera Camera { get; set; } = new PerspectiveCamera();
        public Visual3DCollection Children { get; } = new Visual3DCollection();
    }

    public class TextBlock : FrameworkElement
    {
        public TextBlock() { }
        public TextBlock(Inline inline) { Inline = inline; }
        public Inline Inline { get; set; }
        public FontFamily FontFamily { get; set; }
        public Brush Foreground { get; set; }
    }
}

namespace System.Windows.Documents
{
    public abstract class Inline { }

    public class Run : Inline
    {
        public Run() { }
        public Run(string text) { Text = text; }
        public string Text { get; set; }
    }
}

namespace System.Windows.Markup
{
    /// <summary>
    /// Writes an object as an XML element named by its type (namespace and assembly in xmlns, as XAML
    /// does): public read-write properties of plain values as attributes, other read-write properties as
    /// property elements, the items of a list (and of a read-only list property) as child elements.
    /// </summary>
    public static class XamlWriter
    {
        /// <summary>
        /// Every public read-write property that is not null is written, and every type, WPF's own
        /// included, is named by a clr-namespace. WPF's XamlWriter, unlike this stub, leaves out
        /// properties still at their default values and names WPF types in the presentation XAML
        /// namespace.
        /// </summary>
        public static string Save(object obj) => Write(obj).ToString(SaveOptions.DisableFormatting);

        internal static bool IsPlain(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal);

        internal static XNamespace NamespaceOf(Type t) => "clr-namespace:" + t.Namespace + ";assembly=" + t.Assembly.GetName().Name;

        private static XElement Write(object obj)
        {
            Type type = obj.GetType();
            var element = new XElement(NamespaceOf(type) + type.Name);
            if (IsPlain(type))
            {
                element.Value = Convert.ToString(obj, CultureInfo.InvariantCulture);
                return element;
            }
            foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (p.GetIndexParameters().Length > 0 || p.GetGetMethod() == null) continue;
                bool writable = p.GetSetMethod() != null;
                object value = p.GetValue(obj);
                if (value == null || (!writable && !(value is IList))) continue;
                if (writable && IsPlain(p.PropertyType))
                    element.SetAttributeValue(p.Name, Convert.ToString(value, CultureInfo.InvariantCulture));
                else
                {
                    var property = new XElement(element.Name.Namespace + (type.Name + "." + p.Name));
                    if (writable) property.Add(Write(value));
                    else foreach (object item in (IList)value) property.Add(Write(item));
                    element.Add(property);
                }
            }
            if (obj is IList list)
                foreach (object item in list) element.Add(Write(item));
            return element;
        }
    }

    /// <summary>Reads what XamlWriter writes back into new objects.</summary>
    public static class XamlReader
    {
        /// <summary>
        /// Only clr-namespace element names are understood here, so XAML that names WPF types in
        /// the presentation namespace fails in TypeOf. WPF's XamlReader, unlike this stub, resolves
        /// those names.
        /// </summary>
        public static object Load(XmlReader reader) => Read(XElement.Load(reader));

        private static Type TypeOf(XName name)
        {
            string[] parts = name.NamespaceName.Substring("clr-namespace:".Length).Split(new[] { ";assembly=" }, StringSplitOptions.None);
            string fullName = parts[0] + "." + name.LocalName;
            Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == parts[1]) ?? Assembly.Load(parts[1]);
            return assembly.GetType(fullName, true);
        }

        private static object Plain(Type t, string text) =>
            t.IsEnum ? Enum.Parse(t, text) : Convert.ChangeType(text, t, CultureInfo.InvariantCulture);

        private static object Read(XElement element)
        {
            Type type = TypeOf(element.Name);
            if (XamlWriter.IsPlain(type)) return Plain(type, element.Value);
            object obj = Activator.CreateInstance(type, true);
            foreach (XAttribute a in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                PropertyInfo p = type.GetProperty(a.Name.LocalName);
                p.SetValue(obj, Plain(p.PropertyType, a.Value));
            }
            foreach (XElement child in element.Elements())
            {
                int dot = child.Name.LocalName.IndexOf('.');
                if (dot < 0)
                {
                    ((IList)obj).Add(Read(child));
                    continue;
                }
                PropertyInfo p = type.GetProperty(child.Name.LocalName.Substring(dot + 1));
                if (p.GetSetMethod() != null)
                    p.SetValue(obj, Read(child.Elements().Single()));
                else
                {
                    var list = (IList)p.GetValue(obj);
                    foreach (XElement item in child.Elements()) list.Add(Read(item));
                }
            }
            return obj;
        }
    }
}
