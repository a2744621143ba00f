// Stand-in for Xamarin.Forms' XAML loader: creates a page's elements from its embedded .xaml in document order,
// sets the attributes the stand-in types have properties for, wires events to the page's handlers by name,
// records x:Name and {Binding Path}. Layout-only markup (attached properties, property elements) is left aside.
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Xamarin.Forms.Xaml
{
	public static class Extensions
	{
		static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2009/xaml";

		public static TXaml LoadFromXaml<TXaml>(this TXaml view, Type callingType) where TXaml : Element
		{
			var assembly = callingType.Assembly;
			foreach (var resource in assembly.GetManifestResourceNames().Where(n => n.EndsWith(".xaml")))
			{
				var root = XDocument.Load(assembly.GetManifestResourceStream(resource)).Root;
				if ((string)root.Attribute(X + "Class") == callingType.FullName)
					Load(view, root, view);
			}
			return view;
		}

		static void Load(Element root, XElement xml, Element element)
		{
			foreach (var attribute in xml.Attributes().Where(a => !a.IsNamespaceDeclaration))
			{
				var name = attribute.Name.LocalName;
				var eventInfo = element.GetType().GetEvent(name);
				var property = element.GetType().GetProperty(name);
				// Everything after "{Binding " is kept as the path, so options such as Mode or
				// Converter stay in it and the property lookup finds nothing, unlike
				// Xamarin.Forms, which parses them.
				if (attribute.Name == X + "Name")
					root.Names[attribute.Value] = element;
				else if (eventInfo != null)
					eventInfo.AddEventHandler(element, Delegate.CreateDelegate(eventInfo.EventHandlerType, root, attribute.Value));
				else if (property != null && attribute.Value.StartsWith("{Binding "))
					element.Bindings[property] = attribute.Value.Substring(9).TrimEnd('}').Trim();
				else if (property != null && property.CanWrite)
					property.SetValue(element, Convert(attribute.Value, property.PropertyType));
			}
			foreach (var child in xml.Elements().Where(e => !e.Name.LocalName.Contains('.')))
			{
				var ns = child.Name.NamespaceName;
				var typeName = ns.StartsWith("clr-namespace:")
					? ns.Substring(14).Split(';')[0] + "." + child.Name.LocalName + ", " + ns.Split('=').Last()
					: typeof(Element).Namespace + "." + child.Name.LocalName;
				var view = (View)Activator.CreateInstance(Type.GetType(typeName, true));
				if (element is ContentPage page)
					page.Content = view;
				else
					((Layout)element).Children.Add(view);
				element.AddLogicalChild(view);
				Load(root, child, view);
			}
		}

		internal static object Convert(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value))
				return value;
			// Attribute text is converted only by an implicit operator or Convert.ChangeType,
			// unlike Xamarin.Forms, which also uses type converters.
			var implicitOperator = type.GetMethod("op_Implicit", new[] { value.GetType() });
			if (implicitOperator != null)
				return implicitOperator.Invoke(null, new[] { value });
			return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}
	}
}
