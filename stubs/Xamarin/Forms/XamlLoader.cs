// Stand-in for Xamarin.Forms' XAML loader: builds the tree of an embedded .xaml at run time, supporting only
// what this project's .xaml files use (property elements, content properties, x:Name, x:Key, x:Static,
// StaticResource, Binding, DataTemplate, Style, OnIdiom, events by handler name, value conversions).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Xamarin.Forms.Xaml
{
    public static class Extensions
    {
        public static TXaml LoadFromXaml<TXaml>(this TXaml view, Type callingType)
        {
            new XamlLoader(view).Load(XamlLoader.FindXaml(callingType));
            return view;
        }
    }

    internal class XamlLoader
    {
        private const string FormsNamespace = "http://xamarin.com/schemas/2014/forms";
        private const string XamlNamespace = "http://schemas.microsoft.com/winfx/2009/xaml";
        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private readonly object _root;
        private readonly Dictionary<string, object> _names = new Dictionary<string, object>();

        public XamlLoader(object root)
        {
            _root = root;
        }

        public static XElement FindXaml(Type type)
        {
            foreach (var name in type.Assembly.GetManifestResourceNames().Where(n => n.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase)))
            {
                using (var stream = type.Assembly.GetManifestResourceStream(name))
                {
                    var element = XDocument.Load(stream).Root;
                    if ((string)element.Attribute(XName.Get("Class", XamlNamespace)) == type.FullName)
                        return element;
                }
            }
            throw new FileNotFoundException($"No XAML for {type.FullName}");
        }

        public void Load(XElement element)
        {
            if (_root is Element root)
                root.NameScope = _names;
            Fill(_root, element);
        }

        private object Create(XElement element)
        {
            if (element.Name.LocalName == "OnIdiom")
                return (string)element.Attribute("Phone");
            if (element.Name.LocalName == "DataTemplate")
                return new DataTemplate(() => Create(element.Elements().Single()));

            var instance = Activator.CreateInstance(ResolveType(element, element.Name));
            Fill(instance, element);
            return instance;
        }

        private void Fill(object target, XElement element)
        {
            foreach (var attribute in element.Attributes().OrderBy(a => a.Name.LocalName != "Style"))
            {
                if (attribute.IsNamespaceDeclaration)
                    continue;
                if (attribute.Name.NamespaceName == XamlNamespace)
                {
                    if (attribute.Name.LocalName == "Name")
                        _names[attribute.Value] = target;
                }
                else if (attribute.Name.LocalName.Contains('.'))
                    ((Element)target).AttachedValues[attribute.Name.LocalName] = attribute.Value;
                else
                    SetMember(target, element, attribute.Name.LocalName, attribute.Value);
            }

            var content = new List<object>();
            foreach (var child in element.Elements())
            {
                if (child.Name.LocalName.Contains('.'))
                    SetProperty(target, child.Name.LocalName.Split('.')[1], child.Elements().Select(Create).ToList());
                else if (target is ResourceDictionary resources)
                    resources[(string)child.Attribute(XName.Get("Key", XamlNamespace))] = Create(child);
                else
                    content.Add(Create(child));
            }

            if (content.Count > 0)
                SetProperty(target, target.GetType().GetCustomAttribute<ContentPropertyAttribute>(true).Name, content);
        }

        private void SetProperty(object target, string name, List<object> values)
        {
            var property = target.GetType().GetProperty(name);
            if (property.GetValue(target) is IList list && !property.CanWrite)
            {
                foreach (var value in values)
                    list.Add(value);
            }
            else
            {
                property.SetValue(target, ConvertTo(values.Single(), property.PropertyType));
            }
        }

        private void SetMember(object target, XElement element, string name, string value)
        {
            var targetEvent = target.GetType().GetEvent(name);
            if (targetEvent != null)
            {
                var handler = _root.GetType().GetMethod(value, AnyInstance);
                targetEvent.AddEventHandler(target, Delegate.CreateDelegate(targetEvent.EventHandlerType, _root, handler));
                return;
            }

            var property = target.GetType().GetProperty(name);
            if (value.StartsWith("{"))
            {
                var parts = value.Trim('{', '}').Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                var argument = parts.Length > 1 ? parts[1].Split(',')[0].Trim() : string.Empty;
                switch (parts[0])
                {
                    case "Binding":
                        ((BindableObject)target).SetBinding(name, new Binding(argument));
                        return;
                    case "StaticResource":
                        property.SetValue(target, FindResource(argument));
                        return;
                    case "x:Static":
                        var typeName = argument.Substring(0, argument.LastIndexOf('.'));
                        var member = argument.Substring(typeName.Length + 1);
                        var prefix = typeName.Split(':');
                        var type = ResolveType(element, element.GetNamespaceOfPrefix(prefix[0]) + prefix[1]);
                        var staticValue = type.GetProperty(member)?.GetValue(null) ?? type.GetField(member).GetValue(null);
                        property.SetValue(target, staticValue);
                        return;
                }
            }

            if (property.PropertyType == typeof(Type))
                property.SetValue(target, ResolveType(element, element.GetDefaultNamespace() + value));
            else
                property.SetValue(target, ConvertTo(value, property.PropertyType));
        }

        private object FindResource(string key)
        {
            var pageResources = (_root as VisualElement)?.Resources ?? (_root as Application)?.Resources;
            if (pageResources != null && pageResources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }

        private static Type ResolveType(XElement context, XName name)
        {
            var clrNamespace = name.NamespaceName == FormsNamespace
                ? "Xamarin.Forms"
                : name.NamespaceName.Replace("clr-namespace:", string.Empty).Split(';')[0];
            var fullName = clrNamespace + "." + name.LocalName;
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName)).FirstOrDefault(t => t != null)
                   ?? throw new TypeLoadException($"XAML type {fullName} not found");
        }

        public static object ConvertTo(object value, Type type)
        {
            if (value == null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value))
                return value;
            if (!(value is string text))
                return Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.InvariantCulture);

            if (type.IsEnum)
                return Enum.Parse(type, text, true);
            if (type == typeof(double) && Enum.TryParse<NamedSize>(text, out var namedSize))
                return Device.GetNamedSize(namedSize, typeof(Label));
            if (type == typeof(Color))
                return text.StartsWith("#") ? Color.FromHex(text) : typeof(Color).GetField(text).GetValue(null);
            if (type == typeof(LayoutOptions))
                return typeof(LayoutOptions).GetField(text).GetValue(null);
            if (type == typeof(GridLength))
                return new GridLength(text == "*" ? 1 : double.Parse(text, CultureInfo.InvariantCulture));
            if (type == typeof(Thickness))
            {
                var sides = text.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                return sides.Length == 1 ? new Thickness(sides[0]) : sides.Length == 2 ? new Thickness(sides[0], sides[1]) : new Thickness(sides[0], sides[1], sides[2], sides[3]);
            }
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
