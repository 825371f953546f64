// Stand-in for the ObjectListView library (BrightIdeasSoftware): TypedObjectListView<T>, a typed view of an
// ObjectListView whose GenerateAspectGetters binds the columns' AspectNames to the properties of T once.
using System;
using System.Reflection;

namespace BrightIdeasSoftware
{
	public class TypedObjectListView<T> where T : class
	{
		public TypedObjectListView(ObjectListView olv)
		{
			ListView = olv;
		}

		public ObjectListView ListView { get; private set; }

		/// <summary>
		/// Gives every column that has an AspectName naming a readable property of T, and no getter yet, a getter
		/// that reads that property directly (models of another type fall back to the name lookup).
		/// </summary>
		public void GenerateAspectGetters()
		{
			foreach (OLVColumn column in ListView.AllColumns)
			{
				if (column.AspectGetter != null || string.IsNullOrEmpty(column.AspectName) || column.AspectName.Contains("."))
					continue;

				PropertyInfo property;
				try
				{
					property = typeof(T).GetProperty(column.AspectName, BindingFlags.Public | BindingFlags.Instance);
				}
				catch (AmbiguousMatchException)
				{
					continue;
				}

				if (property == null || !property.CanRead || property.GetIndexParameters().Length > 0)
					continue;

				string aspectName = column.AspectName;
				column.AspectGetter = rowObject =>
				{
					var typed = rowObject as T;
					return typed != null ? property.GetValue(typed, null) : Munger.GetValue(rowObject, aspectName);
				};
			}
		}
	}
}
