/*
 * Turns the body of a LINQ predicate into a WQL condition string, for subclasses that build WMI
 * queries. ProcessExpression dispatches on the node kind and recurses through AndAlso and OrElse,
 * so a compound predicate flattens into one text. Comparisons, bare bool members, type tests and
 * negated bools become leaf conditions. An optional prefix, such as a property name with a
 * trailing dot, is put before each property name. Any other node shape throws
 * NotSupportedException.
 */
namespace Cysaren.ServerSentinel.Core.Management
{
    using Cysaren.ExtensionMethods;
    using System;
    using System.Globalization;
    using System.Linq.Expressions;

    public abstract class BaseQueryCreator
    {
        private string ProcessBinaryExpression(BinaryExpression pBinaryExpression, string pPrefix)
        {
            switch (pBinaryExpression.NodeType)
            {
                // Both sides recurse with the same prefix, so x => x.A && x.B gives A = 'True' AND
                // B = 'True'.
                case ExpressionType.AndAlso:
                    {
                        string left = this.ProcessExpression(pBinaryExpression.Left, pPrefix);
                        string right = this.ProcessExpression(pBinaryExpression.Right, pPrefix);
                        return string.Format(CultureInfo.InvariantCulture, "{0} AND {1}", new object[] { left, right });
                    }

                case ExpressionType.OrElse:
                    {
                        string left = this.ProcessExpression(pBinaryExpression.Left, pPrefix);
                        string right = this.ProcessExpression(pBinaryExpression.Right, pPrefix);
                        return string.Format(CultureInfo.InvariantCulture, "{0} OR {1}", new object[] { left, right });
                    }

                case ExpressionType.Equal:
                case ExpressionType.GreaterThan:
                case ExpressionType.GreaterThanOrEqual:
                case ExpressionType.LessThan:
                case ExpressionType.LessThanOrEqual:
                case ExpressionType.NotEqual:
                    {
                        // The left side must name a property and the right side must yield a
                        // value; that value is written as a quoted string whatever its type.
                        string propertyName = pBinaryExpression.Left.FindPropertyName();
                        string wmiOperator = pBinaryExpression.NodeType.ToWmiOperator();
                        // Backslashes are doubled first and quotes escaped after, so the
                        // backslashes added for quotes are not doubled again; a\b's becomes
                        // a\\b\'s.
                        string value = pBinaryExpression.Right.FindValue().ToString().Replace("\\", @"\\").Replace("'", @"\'");
                        if (pPrefix.IsNullOrEmpty())
                        {
                            return string.Format(CultureInfo.InvariantCulture, "{0} {1} '{2}'", new object[] { propertyName, wmiOperator, value });
                        }
                        // With prefix TargetInstance. and property Name, the condition starts with
                        // TargetInstance.Name, followed by the operator and the quoted value.
                        return string.Format(CultureInfo.InvariantCulture, "{0}{1} {2} '{3}'", new object[] { pPrefix, propertyName, wmiOperator, value });
                    }
            }
            throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Unhandled Node Type: '{0}'", new object[] { pBinaryExpression.NodeType }));
        }

        private static string ProcessMemberExpression(MemberExpression pMemberExpression, string pPrefix)
        {
            // Only a bare bool member is accepted here, read as a test for true, so x => x.Started
            // gives Started = 'True'.
            if (pMemberExpression.Type != typeof(bool))
            {
                throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Unhandled Member Type: '{0}'.", new object[] { pMemberExpression.Type }));
            }
            if (pPrefix.IsNullOrEmpty())
            {
                return string.Format(CultureInfo.InvariantCulture, "{0} = 'True'", new object[] { pMemberExpression.FindPropertyName() });
            }
            return string.Format(CultureInfo.InvariantCulture, "{0}{1} = 'True'", new object[] { pPrefix, pMemberExpression.FindPropertyName() });
        }

        /// <summary>
        /// Entry point for subclasses; the prefix defaults to empty, which leaves property names
        /// bare.
        /// </summary>
        protected string ProcessExpression(Expression pExpression, string pPrefix = "")
        {
            BinaryExpression expression = pExpression as BinaryExpression;
            if (expression != null)
            {
                return this.ProcessBinaryExpression(expression, pPrefix);
            }
            MemberExpression pMemberExpression = pExpression as MemberExpression;
            if (pMemberExpression != null)
            {
                return ProcessMemberExpression(pMemberExpression, pPrefix);
            }
            TypeBinaryExpression expression2 = pExpression as TypeBinaryExpression;
            if (expression2 != null)
            {
                return ProcessTypeBinaryExpression(expression2, pPrefix);
            }
            UnaryExpression unaryExpression = pExpression as UnaryExpression;
            if (unaryExpression != null)
            {
                return ProcessUnaryExpression(unaryExpression, pPrefix);
            }
            throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Unhandled Expression Type: '{0}'.", new object[] { pExpression.GetType().Name }));
        }

        private static string ProcessTypeBinaryExpression(TypeBinaryExpression pTypeBinaryExpression, string pPrefix)
        {
            // Only the is operator is handled, mapped to WQL ISA with the target type's short
            // Name, so x.Target is Foo gives Target ISA 'Foo'.
            if (pTypeBinaryExpression.NodeType != ExpressionType.TypeIs)
            {
                throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Unhandled Type Operator '{0}'", new object[] { pTypeBinaryExpression.Type }));
            }
            string propertyName = pTypeBinaryExpression.Expression.FindPropertyName();
            if (pPrefix.IsNullOrEmpty())
            {
                return string.Format(CultureInfo.InvariantCulture, "{0} ISA '{1}'", new object[] { propertyName, pTypeBinaryExpression.TypeOperand.Name });
            }
            return string.Format(CultureInfo.InvariantCulture, "{0}{1} ISA '{2}'", new object[] { pPrefix, propertyName, pTypeBinaryExpression.TypeOperand.Name });
        }

        private static string ProcessUnaryExpression(UnaryExpression pUnaryExpression, string pPrefix)
        {
            // Only logical negation of a bool is handled, read as a test for false: the optional
            // prefix and the property name are compared to 'False'.
            if (pUnaryExpression.NodeType != ExpressionType.Not)
            {
                throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Unhandled Unary type: '{0}'", new object[] { pUnaryExpression.NodeType }));
            }
            if (pUnaryExpression.Type != typeof(bool))
            {
                throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Unhandled Operand Type: '{0}'.", new object[] { pUnaryExpression.Type }));
            }
            return (pPrefix + pUnaryExpression.FindPropertyName() + "= 'False'");
        }
    }
}
