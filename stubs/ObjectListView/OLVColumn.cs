// Stand-in for the ObjectListView library (BrightIdeasSoftware): OLVColumn, a list column that reads its
// cell values from model objects (AspectName path or AspectGetter), formats, groups and edits them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
	public class OLVColumn : ColumnHeader
	{
		private string m_AspectName;
		private bool m_IsVisible = true;
		private Func<object, object> m_GroupKeyGetter;
		private Func<object, string> m_GroupKeyToTitle;

		public OLVColumn()
		{
			IsEditable = true;
			MinimumWidth = -1;
			MaximumWidth = -1;
		}

		/// <summary>Name of the property (or dotted path of properties, fields or methods) shown in this column.</summary>
		[DefaultValue(null)]
		public string AspectName
		{
			get { return m_AspectName; }
			set { m_AspectName = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AspectGetterDelegate AspectGetter { get; set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AspectPutterDelegate AspectPutter { get; set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AspectToStringConverterDelegate AspectToStringConverter { get; set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ImageGetterDelegate ImageGetter { get; set; }

		/// <summary>Name of the property that gives the image of this column's cells.</summary>
		[DefaultValue(null)]
		public string ImageAspectName { get; set; }

		[DefaultValue(true)]
		public bool IsEditable { get; set; }

		/// <summary>Whether the column is among the shown columns; the owner decides what it shows from AllColumns.</summary>
		[DefaultValue(true)]
		public bool IsVisible
		{
			get { return m_IsVisible; }
			set { m_IsVisible = value; }
		}

		[DefaultValue(-1)]
		public int MinimumWidth { get; set; }

		[DefaultValue(-1)]
		public int MaximumWidth { get; set; }

		/// <summary>True when the minimum and maximum width are the same.</summary>
		[Browsable(false)]
		public bool IsFixedWidth
		{
			get { return MinimumWidth != -1 && MaximumWidth != -1 && MinimumWidth >= MaximumWidth; }
		}

		/// <summary>The column takes the width the other columns leave free.</summary>
		[DefaultValue(false)]
		public bool FillsFreeSpace { get; set; }

		/// <summary>Groups the rows by the first letter of the cell text.</summary>
		[DefaultValue(false)]
		public bool UseInitialLetterForGroup { get; set; }

		/// <summary>Draws the cells of this column; null draws text and image.</summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IRenderer Renderer { get; set; }

		/// <summary>The cells show their (boolean) value as a check box that the user can click.</summary>
		[DefaultValue(false)]
		public bool CheckBoxes { get; set; }

		[DefaultValue(false)]
		public bool TriStateCheckBoxes { get; set; }

		/// <summary>The column is one of the lines a tile shows.</summary>
		[DefaultValue(false)]
		public bool IsTileViewColumn { get; set; }

		[DefaultValue(null)]
		public string ToolTipText { get; set; }

		/// <summary>Gets the value this column shows for the model object.</summary>
		public object GetValue(object rowObject)
		{
			if (AspectGetter != null)
				return AspectGetter(rowObject);

			return Munger.GetValue(rowObject, AspectName);
		}

		/// <summary>Gets the text this column shows for the model object.</summary>
		public string GetStringValue(object rowObject)
		{
			return ValueToString(GetValue(rowObject));
		}

		/// <summary>Turns a value of this column into its shown text.</summary>
		public string ValueToString(object value)
		{
			if (AspectToStringConverter != null)
				return AspectToStringConverter(value) ?? string.Empty;

			return value == null ? string.Empty : value.ToString();
		}

		/// <summary>Writes a new value of this column into the model object.</summary>
		public void PutValue(object rowObject, object newValue)
		{
			if (AspectPutter != null)
			{
				AspectPutter(rowObject, newValue);
				return;
			}

			Munger.PutValue(rowObject, AspectName, newValue);
		}

		/// <summary>Gets the image of this column's cell: an image index, an image key or an Image.</summary>
		public object GetImage(object rowObject)
		{
			if (ImageGetter != null)
				return ImageGetter(rowObject);

			if (!string.IsNullOrEmpty(ImageAspectName))
				return Munger.GetValue(rowObject, ImageAspectName);

			return null;
		}

		/// <summary>
		/// Groups the rows by ranges of values: a value belongs to the description at the index of the
		/// first entry of <paramref name="values"/> it is smaller than, or to the last description.
		/// <paramref name="descriptions"/> has one entry more than <paramref name="values"/>.
		/// </summary>
		public void MakeGroupies<T>(T[] values, string[] descriptions)
		{
			if (values == null || descriptions == null)
				throw new ArgumentNullException(values == null ? "values" : "descriptions");
			if (descriptions.Length != values.Length + 1)
				throw new ArgumentException("descriptions must have one more element than values.");

			m_GroupKeyGetter = rowObject =>
			{
				object value = GetValue(rowObject);
				if (value == null)
					return 0;

				for (int i = 0; i < values.Length; i++)
				{
					if (CompareToLimit(value, values[i]) < 0)
						return i;
				}

				return values.Length;
			};
			m_GroupKeyToTitle = key => descriptions[(int)key];
		}

		private static int CompareToLimit(object value, object limit)
		{
			try
			{
				object converted = Convert.ChangeType(value, limit.GetType());
				return ((IComparable)converted).CompareTo(limit);
			}
			catch (Exception)
			{
				return string.Compare(value.ToString(), limit.ToString(), StringComparison.CurrentCultureIgnoreCase);
			}
		}

		/// <summary>Gets the key of the group the model object belongs to when grouping by this column.</summary>
		public object GetGroupKey(object rowObject)
		{
			if (m_GroupKeyGetter != null)
				return m_GroupKeyGetter(rowObject);

			object value = GetValue(rowObject);
			if (UseInitialLetterForGroup)
			{
				string text = ValueToString(value);
				return text.Length > 0 ? text.Substring(0, 1).ToUpperInvariant() : string.Empty;
			}

			return value;
		}

		/// <summary>Gets the header of the group with the given key.</summary>
		public string ConvertGroupKeyToTitle(object groupKey)
		{
			if (m_GroupKeyToTitle != null)
				return m_GroupKeyToTitle(groupKey);

			if (UseInitialLetterForGroup)
				return groupKey == null ? string.Empty : groupKey.ToString();

			return ValueToString(groupKey);
		}

		/// <summary>Keeps a width between the minimum and the maximum width.</summary>
		internal int ClampWidth(int width)
		{
			if (MinimumWidth != -1 && width < MinimumWidth)
				width = MinimumWidth;
			if (MaximumWidth != -1 && width > MaximumWidth)
				width = MaximumWidth;
			return width;
		}
	}

	/// <summary>Reads and writes values along a dotted path of properties, fields and parameterless methods.</summary>
	internal static class Munger
	{
		private static readonly Dictionary<KeyValuePair<Type, string>, MemberInfo> s_Members = new Dictionary<KeyValuePair<Type, string>, MemberInfo>();

		public static object GetValue(object target, string path)
		{
			if (target == null || string.IsNullOrEmpty(path))
				return null;

			foreach (string part in path.Split('.'))
			{
				if (target == null)
					return null;

				MemberInfo member = FindMember(target.GetType(), part);
				if (member == null)
					return null;

				target = ReadMember(member, target);
			}

			return target;
		}

		public static void PutValue(object target, string path, object value)
		{
			if (target == null || string.IsNullOrEmpty(path))
				return;

			string[] parts = path.Split('.');
			for (int i = 0; i < parts.Length - 1 && target != null; i++)
			{
				MemberInfo member = FindMember(target.GetType(), parts[i]);
				target = member == null ? null : ReadMember(member, target);
			}

			if (target == null)
				return;

			MemberInfo last = FindMember(target.GetType(), parts[parts.Length - 1]);
			var property = last as PropertyInfo;
			if (property != null && property.CanWrite)
				property.SetValue(target, ConvertTo(value, property.PropertyType), null);

			var field = last as FieldInfo;
			if (field != null)
				field.SetValue(target, ConvertTo(value, field.FieldType));
		}

		private static object ConvertTo(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value))
				return value;

			Type underlying = Nullable.GetUnderlyingType(type) ?? type;
			return underlying.IsEnum ? Enum.ToObject(underlying, value) : Convert.ChangeType(value, underlying);
		}

		private static object ReadMember(MemberInfo member, object target)
		{
			var property = member as PropertyInfo;
			if (property != null)
				return property.GetValue(target, null);

			var field = member as FieldInfo;
			if (field != null)
				return field.GetValue(target);

			return ((MethodInfo)member).Invoke(target, null);
		}

		private static MemberInfo FindMember(Type type, string name)
		{
			var key = new KeyValuePair<Type, string>(type, name);
			lock (s_Members)
			{
				MemberInfo member;
				if (s_Members.TryGetValue(key, out member))
					return member;

				const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy;
				try
				{
					member = type.GetProperty(name, flags);
				}
				catch (AmbiguousMatchException)
				{
					// A property redeclared with 'new' in a subclass: take the most derived one.
					foreach (PropertyInfo property in type.GetProperties(flags))
					{
						if (property.Name == name && property.GetIndexParameters().Length == 0)
						{
							member = property;
							break;
						}
					}
				}

				if (member == null)
					member = type.GetField(name, flags);
				if (member == null)
					member = type.GetMethod(name, flags, null, Type.EmptyTypes, null);

				s_Members[key] = member;
				return member;
			}
		}
	}
}
