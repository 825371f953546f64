// Stand-in for NHibernate.Mapping.Attributes (not served by NuGet): the mapping attributes, with the
// properties the project sets. Each records the hbm.xml attributes it was given; HbmSerializer nests the
// attributes of a class or member by their position and writes them as hbm.xml elements.
using System;
using System.Collections.Generic;

namespace NHibernate.Mapping.Attributes
{
	/// <summary>Base of the mapping attributes: the element name, the position and the xml attributes set.</summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
	public abstract class BaseAttribute : Attribute
	{
		internal readonly string ElementName;
		internal readonly List<KeyValuePair<string, object>> Values = new List<KeyValuePair<string, object>>();

		protected BaseAttribute(string pElementName, int pPosition)
		{
			ElementName = pElementName;
			Position = pPosition;
		}

		/// <summary>Order among the attributes of the same class or member; a later one nests in an earlier one that can hold it.</summary>
		public int Position { get; set; }

		protected T Get<T>(string pName)
		{
			foreach (var v in Values)
				if (v.Key == pName && v.Value is T)
					return (T)v.Value;
			return default(T);
		}

		protected void Set(string pName, object pValue)
		{
			Values.RemoveAll(v => v.Key == pName);
			Values.Add(new KeyValuePair<string, object>(pName, pValue));
		}
	}


	/// <summary>&lt;class&gt;: a persistent root class.</summary>
	public class ClassAttribute : BaseAttribute
	{
		public ClassAttribute() : base("class", 0) { }
		public ClassAttribute(int position) : base("class", position) { }
		public PolymorphismType Polymorphism { get { return Get<PolymorphismType>("polymorphism"); } set { Set("polymorphism", value); } }
		public string Table { get { return Get<string>("table"); } set { Set("table", value); } }
		public OptimisticLockMode OptimisticLock { get { return Get<OptimisticLockMode>("optimistic-lock"); } set { Set("optimistic-lock", value); } }
	}

	/// <summary>&lt;joined-subclass&gt;: a subclass with its own table joined by key.</summary>
	public class JoinedSubclassAttribute : BaseAttribute
	{
		public JoinedSubclassAttribute() : base("joined-subclass", 0) { }
		public JoinedSubclassAttribute(int position) : base("joined-subclass", position) { }
		public System.Type ExtendsType { get { return Get<System.Type>("extends"); } set { Set("extends", value); } }
	}

	/// <summary>&lt;union-subclass&gt;: a subclass with a table holding all its columns.</summary>
	public class UnionSubclassAttribute : BaseAttribute
	{
		public UnionSubclassAttribute() : base("union-subclass", 0) { }
		public UnionSubclassAttribute(int position) : base("union-subclass", position) { }
		public System.Type ExtendsType { get { return Get<System.Type>("extends"); } set { Set("extends", value); } }
		public bool Abstract { get { return Get<bool>("abstract"); } set { Set("abstract", value); } }
	}

	/// <summary>&lt;id&gt;: the identifier property.</summary>
	public class IdAttribute : BaseAttribute
	{
		public IdAttribute() : base("id", 0) { }
		public IdAttribute(int position) : base("id", position) { }
		public string Name { get { return Get<string>("name"); } set { Set("name", value); } }
		public string Column { get { return Get<string>("column"); } set { Set("column", value); } }
		public string Type { get { return Get<string>("type"); } set { Set("type", value); } }
		public string UnsavedValue { get { return Get<string>("unsaved-value"); } set { Set("unsaved-value", value); } }
		public int Length { get { return Get<int>("length"); } set { Set("length", value); } }
	}

	/// <summary>&lt;generator&gt;: the generator of an id.</summary>
	public class GeneratorAttribute : BaseAttribute
	{
		public GeneratorAttribute() : base("generator", 0) { }
		public GeneratorAttribute(int position) : base("generator", position) { }
		public string Class { get { return Get<string>("class"); } set { Set("class", value); } }
	}

	/// <summary>&lt;param&gt;: a parameter of a generator; Content is its text.</summary>
	public class ParamAttribute : BaseAttribute
	{
		public ParamAttribute() : base("param", 0) { }
		public ParamAttribute(int position) : base("param", position) { }
		public string Name { get { return Get<string>("name"); } set { Set("name", value); } }
		public string Content { get { return Get<string>(""); } set { Set("", value); } }
	}

	/// <summary>&lt;version&gt;: the version property.</summary>
	public class VersionAttribute : BaseAttribute
	{
		public VersionAttribute() : base("version", 0) { }
		public VersionAttribute(int position) : base("version", position) { }
		public string UnsavedValue { get { return Get<string>("unsaved-value"); } set { Set("unsaved-value", value); } }
	}

	/// <summary>&lt;property&gt;: a simple property.</summary>
	public class PropertyAttribute : BaseAttribute
	{
		public PropertyAttribute() : base("property", 0) { }
		public PropertyAttribute(int position) : base("property", position) { }
		public string Name { get { return Get<string>("name"); } set { Set("name", value); } }
		public string Column { get { return Get<string>("column"); } set { Set("column", value); } }
		public string Type { get { return Get<string>("type"); } set { Set("type", value); } }
		public System.Type TypeType { get { return Get<System.Type>("type"); } set { Set("type", value); } }
		public int Length { get { return Get<int>("length"); } set { Set("length", value); } }
		public bool NotNull { get { return Get<bool>("not-null"); } set { Set("not-null", value); } }
		public bool Unique { get { return Get<bool>("unique"); } set { Set("unique", value); } }
		public bool Lazy { get { return Get<bool>("lazy"); } set { Set("lazy", value); } }
	}

	/// <summary>&lt;many-to-one&gt;: a reference to another entity.</summary>
	public class ManyToOneAttribute : BaseAttribute
	{
		public ManyToOneAttribute() : base("many-to-one", 0) { }
		public ManyToOneAttribute(int position) : base("many-to-one", position) { }
		public string Name { get { return Get<string>("name"); } set { Set("name", value); } }
		public System.Type ClassType { get { return Get<System.Type>("class"); } set { Set("class", value); } }
		public string Cascade { get { return Get<string>("cascade"); } set { Set("cascade", value); } }
		public Laziness Lazy { get { return Get<Laziness>("lazy"); } set { Set("lazy", value); } }
	}

	/// <summary>&lt;one-to-one&gt;: a reference sharing the primary key.</summary>
	public class OneToOneAttribute : BaseAttribute
	{
		public OneToOneAttribute() : base("one-to-one", 0) { }
		public OneToOneAttribute(int position) : base("one-to-one", position) { }
		public string Cascade { get { return Get<string>("cascade"); } set { Set("cascade", value); } }
	}

	/// <summary>&lt;bag&gt;: an unordered collection.</summary>
	public class BagAttribute : BaseAttribute
	{
		public BagAttribute() : base("bag", 0) { }
		public BagAttribute(int position) : base("bag", position) { }
		public string Name { get { return Get<string>("name"); } set { Set("name", value); } }
		public string Table { get { return Get<string>("table"); } set { Set("table", value); } }
		public string Schema { get { return Get<string>("schema"); } set { Set("schema", value); } }
		public string Cascade { get { return Get<string>("cascade"); } set { Set("cascade", value); } }
		public CollectionLazy Lazy { get { return Get<CollectionLazy>("lazy"); } set { Set("lazy", value); } }
		public string Access { get { return Get<string>("access"); } set { Set("access", value); } }
	}

	/// <summary>&lt;list&gt;: an indexed collection.</summary>
	public class ListAttribute : BaseAttribute
	{
		public ListAttribute() : base("list", 0) { }
		public ListAttribute(int position) : base("list", position) { }
		public string Name { get { return Get<string>("name"); } set { Set("name", value); } }
		public string Table { get { return Get<string>("table"); } set { Set("table", value); } }
		public string Cascade { get { return Get<string>("cascade"); } set { Set("cascade", value); } }
		public CollectionLazy Lazy { get { return Get<CollectionLazy>("lazy"); } set { Set("lazy", value); } }
		public System.Type CollectionTypeType { get { return Get<System.Type>("collection-type"); } set { Set("collection-type", value); } }
	}

	/// <summary>&lt;set&gt;: a collection without duplicates.</summary>
	public class SetAttribute : BaseAttribute
	{
		public SetAttribute() : base("set", 0) { }
		public SetAttribute(int position) : base("set", position) { }
		public string Table { get { return Get<string>("table"); } set { Set("table", value); } }
		public string Access { get { return Get<string>("access"); } set { Set("access", value); } }
		public CollectionLazy Lazy { get { return Get<CollectionLazy>("lazy"); } set { Set("lazy", value); } }
	}

	/// <summary>&lt;key&gt;: the foreign key of a joined subclass or a collection.</summary>
	public class KeyAttribute : BaseAttribute
	{
		public KeyAttribute() : base("key", 0) { }
		public KeyAttribute(int position) : base("key", position) { }
		public string Column { get { return Get<string>("column"); } set { Set("column", value); } }
	}

	/// <summary>&lt;index&gt;: the index column of a list.</summary>
	public class IndexAttribute : BaseAttribute
	{
		public IndexAttribute() : base("index", 0) { }
		public IndexAttribute(int position) : base("index", position) { }
		public string Column { get { return Get<string>("column"); } set { Set("column", value); } }
	}

	/// <summary>&lt;index&gt;: an index column on a bag (a bag has none: the serializer reports it in Error and leaves it out).</summary>
	public class BagIndexAttribute : BaseAttribute
	{
		public BagIndexAttribute() : base("index", 0) { }
		public BagIndexAttribute(int position) : base("index", position) { }
		public string Column { get { return Get<string>("column"); } set { Set("column", value); } }
	}

	/// <summary>&lt;element&gt;: the value element of a collection.</summary>
	public class ElementAttribute : BaseAttribute
	{
		public ElementAttribute() : base("element", 0) { }
		public ElementAttribute(int position) : base("element", position) { }
		public System.Type TypeType { get { return Get<System.Type>("type"); } set { Set("type", value); } }
	}

	/// <summary>&lt;composite-element&gt;: a component element of a collection.</summary>
	public class CompositeElementAttribute : BaseAttribute
	{
		public CompositeElementAttribute() : base("composite-element", 0) { }
		public CompositeElementAttribute(int position) : base("composite-element", position) { }
		public System.Type ClassType { get { return Get<System.Type>("class"); } set { Set("class", value); } }
	}

	/// <summary>&lt;many-to-many&gt;: the entity element of a collection with a link table.</summary>
	public class ManyToManyAttribute : BaseAttribute
	{
		public ManyToManyAttribute() : base("many-to-many", 0) { }
		public ManyToManyAttribute(int position) : base("many-to-many", position) { }
		public string Column { get { return Get<string>("column"); } set { Set("column", value); } }
		public System.Type ClassType { get { return Get<System.Type>("class"); } set { Set("class", value); } }
		public RestrictedLaziness Lazy { get { return Get<RestrictedLaziness>("lazy"); } set { Set("lazy", value); } }
	}

	/// <summary>&lt;column&gt;: a column of the element it is nested in.</summary>
	public class ColumnAttribute : BaseAttribute
	{
		public ColumnAttribute() : base("column", 0) { }
		public ColumnAttribute(int position) : base("column", position) { }
		public string Name { get { return Get<string>("name"); } set { Set("name", value); } }
	}
}
