// Stand-in for NHibernate.Mapping.Attributes (not served by NuGet): HbmSerializer writes the hbm.xml mapping
// (urn:nhibernate-mapping-2.2, as NHibernate 5.7.0 reads it) of the attributed classes of an assembly.
// The attributes of a class and of each of its declared members are sorted by position; each one nests in the
// nearest earlier one that can hold it (Id > Generator > Param, collection > Key / Index / element > Column, ...).
// Subclasses are written at the top with extends="Type, Assembly", base classes of the same assembly first.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;

namespace NHibernate.Mapping.Attributes
{
	/// <summary>Writes the hbm.xml mapping of an assembly from its mapping attributes.</summary>
	public class HbmSerializer
	{
		private const string MappingNamespace = "urn:nhibernate-mapping-2.2";
		private const BindingFlags DeclaredMembers = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

		// element -> the elements it holds, in the order the mapping schema wants them (others follow in member order)
		private static readonly Dictionary<string, string[]> cHolds = new Dictionary<string, string[]>
		{
			{ "class", new[] { "id", "version" } },
			{ "joined-subclass", new[] { "key" } },
			{ "id", new[] { "column", "generator" } },
			{ "generator", new[] { "param" } },
			{ "version", new[] { "column" } },
			{ "property", new[] { "column" } },
			{ "many-to-one", new[] { "column" } },
			{ "key", new[] { "column" } },
			{ "index", new[] { "column" } },
			{ "element", new[] { "column" } },
			{ "many-to-many", new[] { "column" } },
			{ "composite-element", new[] { "property", "many-to-one" } },
			{ "bag", new[] { "key", "element", "many-to-many", "composite-element" } },
			{ "set", new[] { "key", "element", "many-to-many", "composite-element" } },
			{ "list", new[] { "key", "index", "element", "many-to-many", "composite-element" } },
		};
		private static readonly string[] cClassElements = { "class", "joined-subclass", "union-subclass" };
		private static readonly string[] cMemberElements = { "id", "version", "property", "many-to-one", "one-to-one", "bag", "list", "set" };
		// on equal positions the outer element comes first
		private static readonly string[] cDepth = { "class joined-subclass union-subclass", "id version property many-to-one one-to-one bag list set", "generator key", "index element many-to-many composite-element", "param column" };

		private static readonly HbmSerializer cDefault = new HbmSerializer();

		/// <summary>The shared serializer.</summary>
		public static HbmSerializer Default { get { return cDefault; } }

		/// <summary>What could not be mapped, one line each, over all calls.</summary>
		public StringBuilder Error { get; } = new StringBuilder();

		/// <summary>Returns the mapping of <paramref name="pAssembly" /> in a stream positioned at its start.</summary>
		public MemoryStream Serialize(Assembly pAssembly)
		{
			var stream = new MemoryStream();
			Serialize(stream, pAssembly);
			stream.Position = 0;
			return stream;
		}

		/// <summary>Writes the mapping of <paramref name="pAssembly" /> to &lt;directory&gt;/&lt;assembly name&gt;.hbm.xml.</summary>
		public void Serialize(string pDirectory, Assembly pAssembly)
		{
			using (var stream = File.Create(Path.Combine(pDirectory, pAssembly.GetName().Name + ".hbm.xml")))
				Serialize(stream, pAssembly);
		}

		/// <summary>Writes the mapping of <paramref name="pAssembly" /> to <paramref name="pStream" /> (left open).</summary>
		public void Serialize(Stream pStream, Assembly pAssembly)
		{
			using (var writer = XmlWriter.Create(pStream, new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) }))
			{
				writer.WriteStartDocument();
				writer.WriteStartElement("hibernate-mapping", MappingNamespace);
				foreach (System.Type type in BaseClassesFirst(pAssembly))
					WriteType(writer, type);
				writer.WriteEndElement();
				writer.WriteEndDocument();
			}
		}

		private sealed class Node
		{
			public readonly BaseAttribute Attribute;
			public readonly List<Node> Children = new List<Node>();
			public readonly Dictionary<string, object> Defaults = new Dictionary<string, object>();
			public Node(BaseAttribute pAttribute) { Attribute = pAttribute; }
			public string Element { get { return Attribute.ElementName; } }
		}

		private static BaseAttribute[] MappingAttributes(MemberInfo pMember)
		{
			return pMember.GetCustomAttributes(typeof(BaseAttribute), false).Cast<BaseAttribute>().ToArray();
		}

		private static BaseAttribute ClassAttribute(System.Type pType)
		{
			return MappingAttributes(pType).FirstOrDefault(a => cClassElements.Contains(a.ElementName));
		}

		private static System.Type Extends(System.Type pType, BaseAttribute pClassAttribute)
		{
			if (pClassAttribute is JoinedSubclassAttribute)
				return ((JoinedSubclassAttribute)pClassAttribute).ExtendsType ?? pType.BaseType;
			if (pClassAttribute is UnionSubclassAttribute)
				return ((UnionSubclassAttribute)pClassAttribute).ExtendsType ?? pType.BaseType;
			return null;
		}

		private static IEnumerable<System.Type> BaseClassesFirst(Assembly pAssembly)
		{
			var mapped = pAssembly.GetTypes().Where(t => ClassAttribute(t) != null).OrderBy(t => t.FullName, StringComparer.Ordinal).ToList();
			var ordered = new List<System.Type>();
			Action<System.Type> visit = null;
			visit = t =>
			{
				if (ordered.Contains(t))
					return;
				System.Type baseType = Extends(t, ClassAttribute(t));
				if (baseType != null && mapped.Contains(baseType))
					visit(baseType);
				ordered.Add(t);
			};
			mapped.ForEach(visit);
			return ordered;
		}

		private static int Depth(string pElement)
		{
			return System.Array.FindIndex(cDepth, d => d.Split(' ').Contains(pElement));
		}

		// Position in the schema order of pParent's children; -1 if pParent cannot hold pChild.
		private static int Rank(string pParent, string pChild)
		{
			string[] holds;
			return cHolds.TryGetValue(pParent, out holds) ? System.Array.IndexOf(holds, pChild) : -1;
		}

		private static List<Node> Nest(IEnumerable<BaseAttribute> pAttributes)
		{
			var roots = new List<Node>();
			var open = new Stack<Node>();
			foreach (BaseAttribute attribute in pAttributes.OrderBy(a => a.Position).ThenBy(a => Depth(a.ElementName)))
			{
				var node = new Node(attribute);
				while (open.Count > 0 && Rank(open.Peek().Element, node.Element) < 0)
					open.Pop();
				if (open.Count == 0)
					roots.Add(node);
				else
					open.Peek().Children.Add(node);
				open.Push(node);
			}
			return roots;
		}

		private void WriteType(XmlWriter pWriter, System.Type pType)
		{
			Node mapping = null;
			foreach (Node root in Nest(MappingAttributes(pType)))
			{
				if (mapping == null && cClassElements.Contains(root.Element))
					mapping = root;
				else if (root.Element == "key" && mapping != null && mapping.Element == "union-subclass")
					continue; // a union-subclass has no key (its table holds all columns): left out without a word
				else
					Error.AppendLine(string.Format("{0}: <{1}> has no place here and is left out", pType.FullName, root.Element));
			}
			mapping.Defaults["name"] = pType;
			System.Type baseType = Extends(pType, mapping.Attribute);
			if (baseType != null)
				mapping.Defaults["extends"] = baseType;

			var members = pType.GetProperties(DeclaredMembers).Cast<MemberInfo>().Concat(pType.GetFields(DeclaredMembers)).OrderBy(m => m.MetadataToken);
			foreach (MemberInfo member in members)
			{
				foreach (Node root in Nest(MappingAttributes(member)))
				{
					if (cMemberElements.Contains(root.Element))
					{
						root.Defaults["name"] = member.Name;
						mapping.Children.Add(root);
					}
					else
						Error.AppendLine(string.Format("{0}.{1}: <{2}> has no place here and is left out", pType.FullName, member.Name, root.Element));
				}
			}
			WriteNode(pWriter, mapping);
		}

		private static void WriteNode(XmlWriter pWriter, Node pNode)
		{
			pWriter.WriteStartElement(pNode.Element, MappingNamespace);
			foreach (var value in pNode.Defaults.Where(d => !pNode.Attribute.Values.Any(v => v.Key == d.Key)).Concat(pNode.Attribute.Values))
			{
				if (value.Key.Length > 0)
					pWriter.WriteAttributeString(value.Key, Format(value.Value));
			}
			foreach (Node child in pNode.Children.OrderBy(c => { int rank = Rank(pNode.Element, c.Element); return rank < 0 ? int.MaxValue : rank; }))
				WriteNode(pWriter, child);
			foreach (var value in pNode.Attribute.Values.Where(v => v.Key.Length == 0))
				pWriter.WriteString(Format(value.Value));
			pWriter.WriteEndElement();
		}

		private static string Format(object pValue)
		{
			if (pValue is System.Type)
				return ((System.Type)pValue).FullName + ", " + ((System.Type)pValue).Assembly.GetName().Name;
			if (pValue is bool)
				return (bool)pValue ? "true" : "false";
			if (pValue is Enum)
				return pValue.ToString().ToLowerInvariant();
			return Convert.ToString(pValue, CultureInfo.InvariantCulture);
		}
	}
}
