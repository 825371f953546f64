using System;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Conditions;
using Cysaren.DataModel.Utils;
using Cysaren.ExtensionMethods;
using Cysaren.Forms;
using Cysaren.ServerSentinel.GUI.controls.Condition;
using Cysaren.Utils;
using log4net;

namespace Cysaren.ServerSentinel.GUI.UserControls
{
	public static class ConditionGUIHelper
	{
		static readonly ILog logger =
			LogManager.GetLogger(typeof (ConditionGUIHelper));

		public static string OnTypeControlValueChanged(Control pControl)
		{
			if (pControl is BooleanComboBox)
			{
				var boolComboBox = pControl as BooleanComboBox;

				if (boolComboBox.TrueSelected)
				{
					return bool.TrueString;
				} else
				{
					return bool.FalseString;
				}
			} else if (pControl is EnumComboBox)
			{
				var boxItem = (pControl as EnumComboBox).SelectedEnum;

				if (boxItem != null)
				{
					return boxItem.ToString();
				} else
				{
					return string.Empty;
				}
			} else if (pControl is DateTimePicker)
			{
				var dateTimePicker = pControl as DateTimePicker;
				return dateTimePicker.Value.Date.Ticks.ToString(CultureInfo.CurrentCulture);
			} else if (pControl is DateTimeInput)
			{
				var dateTimeInput = pControl as DateTimeInput;
				return dateTimeInput.Value;
			} else if (pControl is NumberTextBox)
			{
				var numberTextBox = pControl as NumberTextBox;
				return numberTextBox.Text;
			} else if (pControl is TextBox)
			{
				var textBox = pControl as TextBox;
				return textBox.Text;
			} else if (pControl is SizeFormattingInput)
			{
				var _sizeFormattingInput = pControl as SizeFormattingInput;
				return _sizeFormattingInput.Value;
			} else
			{
				return string.Empty;
			}
		}

		public static void SetValue(string pNewValue,
			Control pControl,
			Type pPropertyType,
			RemoteResource pRemoteResources,
			RemoteResource pBooleanRemoteResources)
		{
			if (pControl is BooleanComboBox)
			{
				var _w = pControl as BooleanComboBox;
				_w.RemoteResource = pBooleanRemoteResources;
				_w.SelectedEnumAsText = pNewValue;
			} else if (pControl is EnumComboBox)
			{
				var _w = pControl as EnumComboBox;
				_w.RemoteResource = RemoteResourceHelper.RemoteResourceInstance;
				_w.SelectedEnumAsText = pNewValue;
			} else if (pControl is DateTimeInput)
			{
				var _w = pControl as DateTimeInput;
				_w.Text = pNewValue;
			} else if (pControl is SizeFormattingInput)
			{
				var _w = pControl as SizeFormattingInput;
				_w.Text = pNewValue;
			} else if (pControl is DateTimePicker)
			{
				var dateTimePicker = pControl as DateTimePicker;

				try
				{
					long dateTicks = 0;

					if (long.TryParse(pNewValue, out dateTicks))
					{
						if (dateTicks == 1)
						{
							dateTimePicker.Value = DateTime.Today;
						} else
						{
							var _d = new DateTime(dateTicks);
							if (dateTimePicker.MinDate.CompareTo(_d) < 0)
							{
								if (dateTimePicker.MaxDate.CompareTo(_d) > 0)
								{
									dateTimePicker.Value = _d;
								}
							}
						}
					}
				} catch (FormatException pEx)
				{
					ConditionGUIHelper.logger.Error(pEx.Message);
				}
			} else if (pControl is NumberTextBox)
			{
				var _w = pControl as NumberTextBox;
				_w.Text = pNewValue;
			} else if (pControl is TextBox)
			{
				var _w = pControl as TextBox;

				if (pPropertyType != null)
				{
					_w.Text = pNewValue;
				}
			}
		}

		public static Control AnalyzeType(Type pSelectedPropertyType,
			ConditionRelation pCondition,
			EventHandler pTypeControlValueChanged,
			RemoteResource pRemoteResource, PropertyInfo pSelectedPropertyInfo, bool pFilterMode)
		{
			Type _t = pSelectedPropertyType;

			Control _nc = null;

			if (pCondition != null)
			{
				if (pCondition.Operator == ConditionOperator.Like || pCondition.Operator == ConditionOperator.NotLike)
				{
					return _nc;
				}
			}

			if (_t.IsGenericType)
			{
				if (_t.GetGenericTypeDefinition() == typeof (Nullable<>))
				{
					_t = _t.GetGenericArguments()[0];
				}
			}

			DualPropertyAttribute _attr =
				pSelectedPropertyInfo.GetAttribute<DualPropertyAttribute>();

			if (_attr != null)
			{
				TextBox _textBox = new TextBox();
				_textBox.TextChanged += pTypeControlValueChanged;
				_nc = _textBox;
			} else if (typeof (Enum).IsAssignableFrom(_t))
			{
				EnumComboBox _t_c = new EnumComboBox();
				_t_c.DropDownStyle = ComboBoxStyle.DropDownList;
				_t_c.EnumType = _t;
				_t_c.RemoteResource = RemoteResourceHelper.RemoteResourceInstance;
				_t_c.SelectedIndexChanged += pTypeControlValueChanged;
				_nc = _t_c;
			} else if (typeof (bool).IsAssignableFrom(_t))
			{
				BooleanComboBox _t_c = new BooleanComboBox();
				_t_c.RemoteResource = pRemoteResource;
				_t_c.SelectedIndexChanged += pTypeControlValueChanged;
				_nc = _t_c;
			} else if (typeof (DateTime).IsAssignableFrom(_t))
			{
				if (pFilterMode)
				{
					DateTimePicker _tc = new DateTimePicker();
					_tc.Format = DateTimePickerFormat.Short;
					_tc.ValueChanged += pTypeControlValueChanged;
					_nc = _tc;
				} else
				{
					DateTimeInput _tc = new DateTimeInput();
					_tc.ValueChanged += pTypeControlValueChanged;
					_nc = _tc;
				}
			} else
			{
				_nc = NtuControlCondition.AddCustomControl(pSelectedPropertyInfo, pTypeControlValueChanged, pFilterMode);

				if (_nc != null)
				{
				} else if (_t.IsNumeric())
				{
					NumberTextBox _ntb = new NumberTextBox();
					_ntb.TextChanged += pTypeControlValueChanged;
					if (_t.Equals(typeof (Int32)))
					{
						_ntb.InputType = NumberInputTypes.Int;
					} else if (_t.Equals(typeof (Int64)))
					{
						_ntb.InputType = NumberInputTypes.Int;
					}
					_nc = _ntb;
				} else
				{
					TextBox _t_c = new TextBox();
					_t_c.TextChanged += pTypeControlValueChanged;
					_nc = _t_c;
				}
			}

			return _nc;
		}
	}
}
