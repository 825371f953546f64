/*
 * Builds, fills and reads the editor control for one condition value, chosen by the type of the
 * property the condition tests. AnalyzeType creates the control and attaches the caller's handler
 * to its change event, SetValue writes a stored string into it, and OnTypeControlValueChanged
 * reads it back as a string. The two value methods must agree on the string form used for each
 * control kind. For example, a DateTimePicker is written and read as a tick count.
 */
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

		/// <summary>
		/// The first matching type test wins, so branch order decides how a control is read. A null
		/// or unrecognised control falls through to an empty string.
		/// </summary>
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
				// Only the date part is kept, so the time of day is dropped and the ticks are
				// those of that day's midnight, written with the current culture.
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

		/// <summary>
		/// Each control kind takes the same string form that OnTypeControlValueChanged produces for
		/// it. The boolean combo box uses the resources passed in, while the enum combo box uses
		/// the shared helper instance.
		/// </summary>
		public static void SetValue(string pNewValue,
			Control pControl,
			Type pPropertyType,
			RemoteResource pRemoteResources,
			RemoteResource pBooleanRemoteResources)
		{
			if (pControl is BooleanComboBox)
			{
				var booleanComboBox = pControl as BooleanComboBox;
				booleanComboBox.RemoteResource = pBooleanRemoteResources;
				booleanComboBox.SelectedEnumAsText = pNewValue;
			} else if (pControl is EnumComboBox)
			{
				var enumComboBox = pControl as EnumComboBox;
				enumComboBox.RemoteResource = RemoteResourceHelper.RemoteResourceInstance;
				enumComboBox.SelectedEnumAsText = pNewValue;
			} else if (pControl is DateTimeInput)
			{
				var dateTimeInput = pControl as DateTimeInput;
				dateTimeInput.Text = pNewValue;
			} else if (pControl is SizeFormattingInput)
			{
				var sizeFormattingInput = pControl as SizeFormattingInput;
				sizeFormattingInput.Text = pNewValue;
			} else if (pControl is DateTimePicker)
			{
				var dateTimePicker = pControl as DateTimePicker;

				try
				{
					long dateTicks = 0;

					// Text that does not parse as a long leaves the picker unchanged.
					if (long.TryParse(pNewValue, out dateTicks))
					{
						// A tick count of exactly 1 is treated as meaning today, not as a real
						// date one tick after DateTime.MinValue.
						if (dateTicks == 1)
						{
							dateTimePicker.Value = DateTime.Today;
						} else
						{
							var date = new DateTime(dateTicks);
							// The date is applied only if it lies strictly between MinDate and
							// MaxDate. A date equal to either bound or outside them leaves the
							// picker as it was, which keeps the picker from throwing for an
							// out-of-range value.
							if (dateTimePicker.MinDate.CompareTo(date) < 0)
							{
								if (dateTimePicker.MaxDate.CompareTo(date) > 0)
								{
									dateTimePicker.Value = date;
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
				var numberTextBox = pControl as NumberTextBox;
				numberTextBox.Text = pNewValue;
			} else if (pControl is TextBox)
			{
				var textBox = pControl as TextBox;

				// The text is written only when a property type is supplied. With a null type the
				// box keeps its current text.
				if (pPropertyType != null)
				{
					textBox.Text = pNewValue;
				}
			}
		}

		/// <summary>
		/// Returns null for Like and NotLike, so pattern operators get no typed editor. Otherwise
		/// the order of precedence is: a DualPropertyAttribute text box, enum, bool, DateTime, a
		/// custom control, a number box, and finally a plain text box.
		/// </summary>
		public static Control AnalyzeType(Type pSelectedPropertyType,
			ConditionRelation pCondition,
			EventHandler pTypeControlValueChanged,
			RemoteResource pRemoteResource, PropertyInfo pSelectedPropertyInfo, bool pFilterMode)
		{
			Type _type = pSelectedPropertyType;

			Control _control = null;

			if (pCondition != null)
			{
				if (pCondition.Operator == ConditionOperator.Like || pCondition.Operator == ConditionOperator.NotLike)
				{
					return _control;
				}
			}

			// Nullable types are unwrapped, so an int? property gets the same number box as an
			// int.
			if (_type.IsGenericType)
			{
				if (_type.GetGenericTypeDefinition() == typeof (Nullable<>))
				{
					_type = _type.GetGenericArguments()[0];
				}
			}

			DualPropertyAttribute _attr =
				pSelectedPropertyInfo.GetAttribute<DualPropertyAttribute>();

			if (_attr != null)
			{
				TextBox _textBox = new TextBox();
				_textBox.TextChanged += pTypeControlValueChanged;
				_control = _textBox;
			} else if (typeof (Enum).IsAssignableFrom(_type))
			{
				EnumComboBox _enumComboBox = new EnumComboBox();
				_enumComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
				_enumComboBox.EnumType = _type;
				_enumComboBox.RemoteResource = RemoteResourceHelper.RemoteResourceInstance;
				_enumComboBox.SelectedIndexChanged += pTypeControlValueChanged;
				_control = _enumComboBox;
			} else if (typeof (bool).IsAssignableFrom(_type))
			{
				BooleanComboBox _booleanComboBox = new BooleanComboBox();
				_booleanComboBox.RemoteResource = pRemoteResource;
				_booleanComboBox.SelectedIndexChanged += pTypeControlValueChanged;
				_control = _booleanComboBox;
			} else if (typeof (DateTime).IsAssignableFrom(_type))
			{
				// Filter mode uses a short-format DateTimePicker that is read as date ticks.
				// Otherwise a DateTimeInput is used, and its Value string is passed through
				// unchanged.
				if (pFilterMode)
				{
					DateTimePicker _dateTimePicker = new DateTimePicker();
					_dateTimePicker.Format = DateTimePickerFormat.Short;
					_dateTimePicker.ValueChanged += pTypeControlValueChanged;
					_control = _dateTimePicker;
				} else
				{
					DateTimeInput _dateTimeInput = new DateTimeInput();
					_dateTimeInput.ValueChanged += pTypeControlValueChanged;
					_control = _dateTimeInput;
				}
			} else
			{
				// A custom control, when one is returned, is kept as is and takes precedence over
				// the numeric and text fallbacks.
				_control = NtuControlCondition.AddCustomControl(pSelectedPropertyInfo, pTypeControlValueChanged, pFilterMode);

				if (_control != null)
				{
				} else if (_type.IsNumeric())
				{
					NumberTextBox _numberTextBox = new NumberTextBox();
					_numberTextBox.TextChanged += pTypeControlValueChanged;
					// Int32 and Int64 both get the Int input type, and any other numeric type
					// keeps the box's default input type.
					if (_type.Equals(typeof (Int32)))
					{
						_numberTextBox.InputType = NumberInputTypes.Int;
					} else if (_type.Equals(typeof (Int64)))
					{
						_numberTextBox.InputType = NumberInputTypes.Int;
					}
					_control = _numberTextBox;
				} else
				{
					TextBox _textBox = new TextBox();
					_textBox.TextChanged += pTypeControlValueChanged;
					_control = _textBox;
				}
			}

			return _control;
		}
	}
}
