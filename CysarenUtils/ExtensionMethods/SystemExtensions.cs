using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using Cysaren.Utils;

namespace Cysaren.ExtensionMethods
{
    /// <summary>
    /// Extensions of system types: reflection, expressions, collections, XML, WMI data.
    /// </summary>
    public static class SystemExtensions
    {
        #region Reflection

        /// <summary>
        /// The name of the member that the lambda reads (<c>x => x.Name</c>).
        /// </summary>
        public static string GetPropertyName<T, TProperty>(this T pObject, Expression<Func<T, TProperty>> pExpression)
        {
            return GetMember(pExpression.Body).Name;
        }

        private static MemberInfo GetMember(Expression pBody)
        {
            while (pBody is UnaryExpression vUnary && (vUnary.NodeType == ExpressionType.Convert || vUnary.NodeType == ExpressionType.ConvertChecked || vUnary.NodeType == ExpressionType.Quote))
                pBody = vUnary.Operand;
            if (pBody is MemberExpression vMember)
                return vMember.Member;
            if (pBody is MethodCallExpression vCall)
                return vCall.Method;
            throw new ArgumentException("The expression does not read a member: " + pBody, "pExpression");
        }

        /// <summary>
        /// The property of the object that the lambda reads (<c>x => x.Name</c>).
        /// </summary>
        public static PropertyInfo GetPropertyInfo<T, TProperty>(this T pObject, Expression<Func<T, TProperty>> pExpression)
        {
            return GetMember(pExpression.Body) as PropertyInfo
                ?? throw new ArgumentException("The expression does not read a property.", "pExpression");
        }

        /// <summary>
        /// The property that the lambda reads.
        /// </summary>
        public static PropertyInfo GetPropertyInfoFromLambdaExpr<T>(this Expression<Func<T, object>> pExpression)
        {
            return GetMember(pExpression.Body) as PropertyInfo
                ?? throw new ArgumentException("The expression does not read a property.", "pExpression");
        }

        /// <summary>
        /// The value of the property that the lambda reads, taken from the dictionary.
        /// </summary>
        public static object Get<T>(this IDictionary<PropertyInfo, object> pValues, Expression<Func<T, object>> pExpression)
        {
            string vName = GetMember(pExpression.Body).Name;
            return pValues.FirstOrDefault(p => p.Key.Name == vName && p.Key.DeclaringType != null && p.Key.DeclaringType.IsAssignableFrom(typeof(T))).Value
                ?? pValues.FirstOrDefault(p => p.Key.Name == vName).Value;
        }

        public static T GetAttribute<T>(this ICustomAttributeProvider pProvider) where T : Attribute
        {
            return ReflectionUtils.GetAttribute<T>(pProvider, true);
        }

        /// <summary>
        /// The first attribute of type <typeparamref name="T"/>, or null.
        /// </summary>
        public static T GetAttribute<T>(this ICustomAttributeProvider pProvider, bool pInherit) where T : Attribute
        {
            return ReflectionUtils.GetAttribute<T>(pProvider, pInherit);
        }

        public static bool IsAttributeDefined<T>(this ICustomAttributeProvider pProvider, bool pInherit) where T : Attribute
        {
            return pProvider != null && ReflectionUtils.GetAttribute<T>(pProvider, pInherit) != null;
        }

        /// <summary>
        /// True when the type implements the interface (or is it).
        /// </summary>
        public static bool ImplementsInterface(this Type pType, Type pInterface)
        {
            if (pType == null || pInterface == null)
                return false;
            return pType.GetInterfaces().Any(i => i == pInterface || (pInterface.IsGenericTypeDefinition && i.IsGenericType && i.GetGenericTypeDefinition() == pInterface));
        }

        /// <summary>
        /// True for the numeric primitive types and decimal (also nullable).
        /// </summary>
        public static bool IsNumeric(this Type pType)
        {
            if (pType == null)
                return false;
            pType = Nullable.GetUnderlyingType(pType) ?? pType;
            if (pType.IsEnum)
                return false;
            switch (Type.GetTypeCode(pType))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Localized display name of the property (<see cref="LocalizedDisplayNameAttribute"/>, DisplayName) or its name.
        /// </summary>
        public static string GetDisplayName(this PropertyInfo pProperty)
        {
            return LocalizedDisplayNameAttribute.GetDisplayName(pProperty)
                ?? ReflectionUtils.GetAttribute<System.ComponentModel.DisplayNameAttribute>(pProperty, true)?.DisplayName
                ?? pProperty.Name;
        }

        /// <summary>
        /// Localized description of the property (<see cref="LocalizedDescriptionAttribute"/>, Description) or an empty text.
        /// </summary>
        public static string GetDescription(this PropertyInfo pProperty)
        {
            return LocalizedDescriptionAttribute.GetDescription(pProperty)
                ?? ReflectionUtils.GetAttribute<System.ComponentModel.DescriptionAttribute>(pProperty, true)?.Description
                ?? string.Empty;
        }

        #endregion

        #region Values

        /// <summary>
        /// The serialized value of the given name as <typeparamref name="T"/>.
        /// </summary>
        public static T GetValue<T>(this SerializationInfo pInfo, string pName)
        {
            return (T)pInfo.GetValue(pName, typeof(T));
        }

        /// <summary>
        /// The message of the exception followed by those of its inner exceptions.
        /// </summary>
        public static string GetExceptionMessage(this Exception pException)
        {
            var vText = new StringBuilder();
            for (Exception e = pException; e != null; e = e.InnerException)
            {
                if (vText.Length > 0)
                    vText.Append(Environment.NewLine);
                vText.Append(e.Message);
            }
            return vText.ToString();
        }

        /// <summary>
        /// The OLE automation date of the time.
        /// </summary>
        public static double ToDouble(this DateTime pValue)
        {
            return pValue.ToOADate();
        }

        public static double ToDouble(this DateTime? pValue)
        {
            return pValue.HasValue ? pValue.Value.ToOADate() : double.NaN;
        }

        /// <summary>
        /// A boxed number (or date, bool, numeric text) as double; NaN for anything else.
        /// </summary>
        public static double DispatchTypeToDouble(this object pValue)
        {
            switch (pValue)
            {
                case null:
                    return double.NaN;
                case double vDouble:
                    return vDouble;
                case DateTime vTime:
                    return vTime.ToOADate();
                case TimeSpan vSpan:
                    return vSpan.TotalMilliseconds;
                case bool vBool:
                    return vBool ? 1 : 0;
                case string vText:
                    return double.TryParse(vText, NumberStyles.Any, CultureInfo.CurrentCulture, out double vParsed) ? vParsed : double.NaN;
                case IConvertible vConvertible:
                    try { return vConvertible.ToDouble(CultureInfo.InvariantCulture); }
                    catch (FormatException) { return double.NaN; }
                    catch (InvalidCastException) { return double.NaN; }
                default:
                    return double.NaN;
            }
        }

        public static bool IsDigit(this char pChar)
        {
            return char.IsDigit(pChar);
        }

        public static bool IsControl(this char pChar)
        {
            return char.IsControl(pChar);
        }

        #endregion

        #region Settings and XML

        /// <summary>
        /// Saves the settings; with <paramref name="pAllValues"/> every setting is written, also those never read or changed.
        /// </summary>
        public static void Save(ApplicationSettingsBase pSettings, bool pAllValues)
        {
            if (pAllValues)
                foreach (SettingsProperty vProperty in pSettings.Properties)
                    pSettings[vProperty.Name] = pSettings[vProperty.Name];
            pSettings.Save();
        }

        /// <summary>
        /// Reads the start tag of the current element; for an empty element (<c>&lt;x/&gt;</c>) it is skipped and false returned.
        /// </summary>
        public static bool ReadStartElementEX(this XmlReader pReader)
        {
            pReader.MoveToContent();
            if (pReader.IsEmptyElement)
            {
                pReader.Read();
                return false;
            }
            pReader.ReadStartElement();
            return true;
        }

        #endregion

        #region Expressions (WQL)

        /// <summary>
        /// The name of the member an expression reads.
        /// </summary>
        public static string FindPropertyName(this Expression pExpression)
        {
            return GetMember(pExpression is LambdaExpression vLambda ? vLambda.Body : pExpression).Name;
        }

        /// <summary>
        /// The value of an expression (a constant, or evaluated).
        /// </summary>
        public static object FindValue(this Expression pExpression)
        {
            while (pExpression is UnaryExpression vUnary && vUnary.NodeType == ExpressionType.Convert && vUnary.Operand is ConstantExpression)
                pExpression = vUnary.Operand;
            if (pExpression is ConstantExpression vConstant)
                return vConstant.Value;
            return Expression.Lambda(pExpression).Compile().DynamicInvoke();
        }

        /// <summary>
        /// The WQL operator of a comparison or logical expression type.
        /// </summary>
        public static string ToWmiOperator(this ExpressionType pType)
        {
            switch (pType)
            {
                case ExpressionType.Equal: return "=";
                case ExpressionType.NotEqual: return "<>";
                case ExpressionType.LessThan: return "<";
                case ExpressionType.LessThanOrEqual: return "<=";
                case ExpressionType.GreaterThan: return ">";
                case ExpressionType.GreaterThanOrEqual: return ">=";
                case ExpressionType.AndAlso:
                case ExpressionType.And: return "AND";
                case ExpressionType.OrElse:
                case ExpressionType.Or: return "OR";
                case ExpressionType.Not: return "NOT";
                default: throw new NotSupportedException("No WQL operator for " + pType + ".");
            }
        }

        #endregion
    }
}
