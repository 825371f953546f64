/*
 * Provides a binding list that sorts when a bound control asks it to, and a helper that reads
 * member names from lambdas. A sort copies the items, orders them by a property descriptor's
 * values and writes them back in place. It then raises a single Reset notification. The sort
 * property and direction are remembered for the IsSorted, SortProperty and SortDirection queries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Cysaren.ComponentModel
{
    /// <summary>
    /// A binding list that sorts by a property when a bound grid asks it to.
    /// </summary>
    [Serializable]
    public class SortableBindingList<T> : BindingList<T>
    {
        private bool m_Sorted;
        private ListSortDirection m_Direction;
        private PropertyDescriptor m_Property;

        public SortableBindingList()
        {
        }

        public SortableBindingList(IList<T> pList) : base(pList)
        {
        }

        protected override bool SupportsSortingCore
        {
            get { return true; }
        }

        protected override bool IsSortedCore
        {
            get { return m_Sorted; }
        }

        protected override ListSortDirection SortDirectionCore
        {
            get { return m_Direction; }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get { return m_Property; }
        }

        protected override void ApplySortCore(PropertyDescriptor pProperty, ListSortDirection pDirection)
        {
            // Values are compared through Comparer<object>.Default, so they must implement
            // IComparable; null sorts before any value, and values that cannot be compared throw
            // ArgumentException.
            Comparison<T> vCompare = (a, b) => Comparer<object>.Default.Compare(pProperty.GetValue(a), pProperty.GetValue(b));
            // Items is only an IList<T>, so sorting happens on a copy; List.Sort is not stable, so
            // items with equal values may change their relative order.
            var vSorted = new List<T>(Items);
            // Descending order swaps the comparison's arguments instead of reversing the sorted
            // result.
            vSorted.Sort(pDirection == ListSortDirection.Ascending ? vCompare : (a, b) => vCompare(b, a));
            // Writing through Items changes the inner list without raising a ListChanged event for
            // each item, which is why the single Reset below is needed to make bound controls
            // reload.
            for (int i = 0; i < vSorted.Count; i++)
                Items[i] = vSorted[i];
            m_Property = pProperty;
            m_Direction = pDirection;
            m_Sorted = true;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        /// <summary>
        /// Only the sort state is cleared: the items keep their sorted order and no event is
        /// raised.
        /// </summary>
        protected override void RemoveSortCore()
        {
            m_Sorted = false;
            m_Property = null;
        }

        public List<T> ToList()
        {
            return new List<T>(Items);
        }

        public T[] ToArray()
        {
            return Items.ToArray();
        }
    }

    /// <summary>
    /// Property names from lambda expressions, for PropertyChanged.
    /// </summary>
    public static class TypeSafePropertyChanged
    {
        /// <summary>
        /// The name of the member the lambda reads (<c>() => Property</c>).
        /// </summary>
        public static string GetPropertyName<T>(Expression<Func<T>> pExpression)
        {
            // A boxing conversion is unwrapped first; for example () => (object)Count has
            // Convert(Count) as its body, which yields "Count".
            Expression vBody = pExpression.Body;
            if (vBody is UnaryExpression vUnary)
                vBody = vUnary.Operand;
            if (vBody is MemberExpression vMember)
                return vMember.Member.Name;
            if (vBody is ConstantExpression vConstant)
                return Convert.ToString(vConstant.Value, System.Globalization.CultureInfo.InvariantCulture);
            throw new ArgumentException("The expression does not read a member.", "pExpression");
        }
    }
}
