/*
 * Maps objects of type T and its subclasses to a fixed set of columns for NHibernate. A derived
 * class lists the properties in its constructor with MapProperty and may call AddDiscriminator,
 * and that order sets the column order. Reads gather the column values by property and pass them
 * to CreateInstance. Writes walk the same columns through GetPropertyValue. Copies for caching and
 * merging go through the abstract DeepCopy.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using NHibernate;
using NHibernate.Engine;
using NHibernate.Type;
using NHibernate.UserTypes;

namespace Cysaren.ServerSentinel.Core.Text.PatternMatching
{
    /// <summary>
    /// Base of an NHibernate composite user type for the classes derived from <typeparamref name="T"/>: the mapped
    /// properties become columns; with a discriminator a further column keeps the name of the concrete class, from
    /// which <see cref="CreateInstance"/> creates the object again.
    /// </summary>
    public abstract class CompositeUserTypeBase<T> : ICompositeUserType where T : class
    {
        /// <summary>
        /// Name reported in PropertyNames for the extra last column that holds the concrete class
        /// name.
        /// </summary>
        private const string cDiscriminator = "Discriminator";

        /// <summary>
        /// Kept parallel to m_Types: entry i of both lists describes column i, in the order
        /// MapProperty was called.
        /// </summary>
        private readonly List<PropertyInfo> m_Properties = new List<PropertyInfo>();

        private readonly List<IType> m_Types = new List<IType>();

        /// <summary>
        /// When true, one string column follows the mapped properties in PropertyNames,
        /// PropertyTypes, NullSafeGet and NullSafeSet.
        /// </summary>
        private bool m_HasDiscriminator;

        /// <summary>
        /// With the default false, SetPropertyValue always throws, so a derived type must override
        /// this before components can be set in place.
        /// </summary>
        public virtual bool IsMutable
        {
            get { return false; }
        }

        public string[] PropertyNames
        {
            get
            {
                var names = m_Properties.Select(x => x.Name);
                return (m_HasDiscriminator ? names.Concat(new[] { cDiscriminator }) : names).ToArray();
            }
        }

        public IType[] PropertyTypes
        {
            get { return (m_HasDiscriminator ? m_Types.Concat(new IType[] { NHibernateUtil.String }) : m_Types).ToArray(); }
        }

        public System.Type ReturnedClass
        {
            get { return typeof(T); }
        }

        /// <summary>
        /// A value-type property such as x =&gt; x.Count arrives wrapped in a Convert to object, so
        /// the unary node is stripped first. A field, method call or nested expression fails with
        /// ArgumentException. Mapping the same property twice adds two columns.
        /// </summary>
        protected void MapProperty(Expression<Func<T, object>> pSelector)
        {
            Expression body = pSelector.Body;
            var unary = body as UnaryExpression;
            if (unary != null)
            {
                body = unary.Operand;
            }

            var member = body as MemberExpression;
            var property = member == null ? null : member.Member as PropertyInfo;
            if (property == null)
            {
                throw new ArgumentException("The selector must name a property.", "pSelector");
            }

            m_Properties.Add(property);
            m_Types.Add(NHibernateUtil.GuessType(property.PropertyType));
        }

        protected void AddDiscriminator()
        {
            m_HasDiscriminator = true;
        }

        protected abstract T CreateInstance(IDictionary<PropertyInfo, object> pPropertyValues, string pDiscriminator);

        protected abstract T DeepCopy(T pValue);

        public object GetPropertyValue(object pComponent, int pProperty)
        {
            // An index past the mapped properties means the discriminator column. It returns the
            // runtime class's short Name, for example "Foo" for index 2 when two properties are
            // mapped.
            if (pProperty < m_Properties.Count)
            {
                return m_Properties[pProperty].GetValue(pComponent, null);
            }

            return pComponent.GetType().Name;
        }

        public void SetPropertyValue(object pComponent, int pProperty, object pValue)
        {
            if (!IsMutable || pProperty >= m_Properties.Count)
            {
                throw new InvalidOperationException("The property cannot be set.");
            }

            m_Properties[pProperty].SetValue(pComponent, pValue, null);
        }

        /// <summary>
        /// Equal only when both objects have the same runtime class and every mapped property is
        /// equal, so unmapped state is ignored.
        /// </summary>
        public new bool Equals(object pX, object pY)
        {
            if (ReferenceEquals(pX, pY))
            {
                return true;
            }

            if (pX == null || pY == null || pX.GetType() != pY.GetType())
            {
                return false;
            }

            return m_Properties.All(x => object.Equals(x.GetValue(pX, null), x.GetValue(pY, null)));
        }

        public int GetHashCode(object pX)
        {
            // The hash starts from the runtime type and folds in each property as hash * 31 +
            // value hash. A null value counts as the hash of 0.
            return m_Properties.Aggregate(pX.GetType().GetHashCode(), (hash, x) => hash * 31 + (x.GetValue(pX, null) ?? 0).GetHashCode());
        }

        public object NullSafeGet(DbDataReader pReader, string[] pNames, ISessionImplementor pSession, object pOwner)
        {
            var values = new Dictionary<PropertyInfo, object>();
            bool allNull = true;
            for (int i = 0; i < m_Properties.Count; i++)
            {
                object value = m_Types[i].NullSafeGet(pReader, pNames[i], pSession, pOwner);
                allNull &= value == null;
                values[m_Properties[i]] = value;
            }

            // A row whose mapped columns are all null yields no object, and the discriminator
            // column is not read at all.
            if (allNull)
            {
                return null;
            }

            string discriminator = m_HasDiscriminator ? (string)NHibernateUtil.String.NullSafeGet(pReader, pNames[m_Properties.Count], pSession, pOwner) : null;
            return CreateInstance(values, discriminator);
        }

        public void NullSafeSet(DbCommand pCommand, object pValue, int pIndex, bool[] pSettable, ISessionImplementor pSession)
        {
            // PropertyTypes includes the discriminator, so the loop also writes the class name. A
            // column marked false in pSettable gets no parameter and does not advance index: with
            // pIndex 3 and settable [true, false, true], the values go to parameters 3 and 4.
            IType[] types = PropertyTypes;
            int index = pIndex;
            for (int i = 0; i < types.Length; i++)
            {
                if (pSettable == null || pSettable[i])
                {
                    types[i].NullSafeSet(pCommand, pValue == null ? null : GetPropertyValue(pValue, i), index, pSession);
                    index++;
                }
            }
        }

        /// <summary>
        /// Null passes through; any other value must be a T for the cast to the typed overload.
        /// </summary>
        public object DeepCopy(object pValue)
        {
            return pValue == null ? null : DeepCopy((T)pValue);
        }

        /// <summary>
        /// Cache disassembly, reassembly and merge all hand out copies, so cached and merged values
        /// never share an object with the source.
        /// </summary>
        public object Disassemble(object pValue, ISessionImplementor pSession)
        {
            return DeepCopy(pValue);
        }

        public object Assemble(object pCached, ISessionImplementor pSession, object pOwner)
        {
            return DeepCopy(pCached);
        }

        public object Replace(object pOriginal, object pTarget, ISessionImplementor pSession, object pOwner)
        {
            return DeepCopy(pOriginal);
        }
    }
}
