// Stand-in for Interaction and BehaviorCollection of the Blend SDK's System.Windows.Interactivity (not served by NuGet).
// Each element gets its own behaviour collection on first request, kept in an attached property;
// adding a behaviour attaches it to that element, removing it detaches it.
using System.Collections.ObjectModel;

namespace System.Windows.Interactivity
{
    public static class Interaction
    {
        private static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached("ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction));

        public static BehaviorCollection GetBehaviors(DependencyObject pDependencyObject)
        {
            if (pDependencyObject == null)
                throw new ArgumentNullException("pDependencyObject");

            var lBehaviors = (BehaviorCollection)pDependencyObject.GetValue(BehaviorsProperty);
            if (lBehaviors == null)
            {
                lBehaviors = new BehaviorCollection(pDependencyObject);
                pDependencyObject.SetValue(BehaviorsProperty, lBehaviors);
            }
            return lBehaviors;
        }
    }

    public sealed class BehaviorCollection : Collection<Behavior>
    {
        private readonly DependencyObject m_AssociatedObject;

        internal BehaviorCollection(DependencyObject pAssociatedObject)
        {
            m_AssociatedObject = pAssociatedObject;
        }

        protected override void InsertItem(int pIndex, Behavior pItem)
        {
            pItem.Attach(m_AssociatedObject);
            base.InsertItem(pIndex, pItem);
        }

        protected override void SetItem(int pIndex, Behavior pItem)
        {
            this[pIndex].Detach();
            pItem.Attach(m_AssociatedObject);
            base.SetItem(pIndex, pItem);
        }

        protected override void RemoveItem(int pIndex)
        {
            this[pIndex].Detach();
            base.RemoveItem(pIndex);
        }

        protected override void ClearItems()
        {
            foreach (Behavior lBehavior in this)
                lBehavior.Detach();
            base.ClearItems();
        }
    }
}
