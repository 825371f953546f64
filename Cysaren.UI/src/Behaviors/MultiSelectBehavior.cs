/*
 * Keeps the selection of a multi-select control and a bound IList in step in both directions.
 * Setting SelectedItems copies the list into the control and subscribes to the list's change
 * notifications. From then on, SourceCollectionChanged pushes list edits into the control and
 * MultiSelectorSelectionChanged pushes the user's selection into the list. The two flags mark
 * which side is being written, so the change raised on the other side by that write is ignored
 * instead of being echoed back.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;

namespace Cysaren.UI.Behaviors {
    public class MultiSelectBehavior : Behavior<MultiSelector> {
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register("SelectedItems", typeof(IList), typeof(MultiSelectBehavior),
                                        new UIPropertyMetadata(null, SelectedItemsChanged));

        /// <summary>
        /// Set while the control's selection is being written from the list.
        /// </summary>
        private bool m_IsUpdatingTarget;
        /// <summary>
        /// Set while the bound list is being written from the control.
        /// </summary>
        private bool m_IsUpdatingSource;

        public IList SelectedItems {
            get { return (IList)GetValue(SelectedItemsProperty); }
            set { SetValue(SelectedItemsProperty, value); }
        }

        protected override void OnAttached() {
            base.OnAttached();

            AssociatedObject.SelectionChanged += MultiSelectorSelectionChanged;
        }

        protected override void OnDetaching() {
            base.OnDetaching();

            AssociatedObject.SelectionChanged -= MultiSelectorSelectionChanged;
        }

        /// <summary>
        /// Does nothing while the behavior is not attached. Example: replacing list A with list B
        /// stops listening to A, clears the control's selection, selects each item of B and then
        /// listens to B.
        /// </summary>
        private static void SelectedItemsChanged(DependencyObject pDependencyObject, DependencyPropertyChangedEventArgs pEvent) {
            MultiSelectBehavior behavior = pDependencyObject as MultiSelectBehavior;
            if (behavior == null)
                return;

            if (behavior.AssociatedObject == null)
                return;

            INotifyCollectionChanged oldValue = pEvent.OldValue as INotifyCollectionChanged;
            INotifyCollectionChanged newValue = pEvent.NewValue as INotifyCollectionChanged;

            if (oldValue != null) {
                oldValue.CollectionChanged -= behavior.SourceCollectionChanged;
                behavior.AssociatedObject.SelectionChanged -= behavior.MultiSelectorSelectionChanged;
            }
            if (newValue != null) {
                try {
                    behavior.m_IsUpdatingTarget = true;
                    behavior.AssociatedObject.SelectedItems.Clear();
                    foreach (object item in (IEnumerable)newValue)
                        behavior.AssociatedObject.SelectedItems.Add(item);
                } finally {
                    behavior.m_IsUpdatingTarget = false;
                }

                // Removing the handler before adding it leaves exactly one subscription, since
                // OnAttached has already added it.
                behavior.AssociatedObject.SelectionChanged -= behavior.MultiSelectorSelectionChanged;
                behavior.AssociatedObject.SelectionChanged += behavior.MultiSelectorSelectionChanged;
                newValue.CollectionChanged += behavior.SourceCollectionChanged;
            }
        }

        /// <summary>
        /// A Reset carries no item lists, so the selection is rebuilt from the whole sender. Other
        /// actions remove OldItems and then add NewItems, which also covers Replace.
        /// </summary>
        public void SourceCollectionChanged(object pSender, NotifyCollectionChangedEventArgs pEvent) {
            if (m_IsUpdatingSource)
                return;

            try {
                m_IsUpdatingTarget = true;

                if (pEvent.Action == NotifyCollectionChangedAction.Reset) {
                    AssociatedObject.SelectedItems.Clear();
                    foreach (object item in (IEnumerable)pSender)
                        AssociatedObject.SelectedItems.Add(item);
                    // Leaving through return still runs the finally block that clears the flag.
                    return;
                }

                if (pEvent.OldItems != null) {
                    foreach (object item in pEvent.OldItems)
                        AssociatedObject.SelectedItems.Remove(item);
                }

                if (pEvent.NewItems != null) {
                    foreach (object item in pEvent.NewItems)
                        AssociatedObject.SelectedItems.Add(item);
                }
            } finally {
                m_IsUpdatingTarget = false;
            }
        }

        /// <summary>
        /// Mirrors the control's change into the bound list, applying removals before additions,
        /// and does nothing when no list is bound.
        /// </summary>
        private void MultiSelectorSelectionChanged(object pSender, SelectionChangedEventArgs pEvent) {
            if (m_IsUpdatingTarget)
                return;

            IList selectedItems = SelectedItems;
            if (selectedItems == null)
                return;

            try {
                m_IsUpdatingSource = true;

                foreach (object item in pEvent.RemovedItems)
                    selectedItems.Remove(item);

                foreach (object item in pEvent.AddedItems)
                    selectedItems.Add(item);
            } finally {
                m_IsUpdatingSource = false;
            }
        }
    }
}
