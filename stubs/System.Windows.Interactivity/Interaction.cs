// Stand-in for Interaction and BehaviorCollection of the Blend SDK's System.Windows.Interactivity (not served by NuGet).
// Each element gets its own behaviour collection on first request, kept in an attached property;
// a behaviour added to it is attached to that element, one removed is detached. The collection is a
// FreezableCollection, so its behaviours share the element's inheritance context (DataContext).
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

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

    public sealed class BehaviorCollection : FreezableCollection<Behavior>
    {
        private readonly DependencyObject m_AssociatedObject;
        private readonly List<Behavior> m_Attached = new List<Behavior>();

        internal BehaviorCollection(DependencyObject pAssociatedObject)
        {
            m_AssociatedObject = pAssociatedObject;
            ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
        }

        private void OnCollectionChanged(object pSender, NotifyCollectionChangedEventArgs pEvent)
        {
            // Compares with the behaviours attached so far, which also covers Clear (a Reset without old items).
            foreach (Behavior lBehavior in m_Attached.Where(b => !Contains(b)).ToList())
            {
                lBehavior.Detach();
                m_Attached.Remove(lBehavior);
            }
            foreach (Behavior lBehavior in this.Where(b => !m_Attached.Contains(b)).ToList())
            {
                lBehavior.Attach(m_AssociatedObject);
                m_Attached.Add(lBehavior);
            }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new BehaviorCollection(null);
        }
    }
}
