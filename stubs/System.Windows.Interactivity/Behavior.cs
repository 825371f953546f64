// Stand-in for Behavior and Behavior<T> of the Blend SDK's System.Windows.Interactivity (not served by NuGet).
// A behaviour is attached to one element at a time; attaching sets AssociatedObject and calls
// OnAttached, detaching calls OnDetaching and clears it. It is an Animatable (a Freezable), so inside
// an element's behaviour collection it takes the element's DataContext and its properties can be bound.

namespace System.Windows.Interactivity
{
    public abstract class Behavior : System.Windows.Media.Animation.Animatable
    {
        private readonly Type m_AssociatedType;

        internal Behavior(Type pAssociatedType)
        {
            m_AssociatedType = pAssociatedType;
        }

        protected DependencyObject AssociatedObject { get; private set; }

        public void Attach(DependencyObject pDependencyObject)
        {
            if (pDependencyObject == AssociatedObject)
                return;
            if (AssociatedObject != null)
                throw new InvalidOperationException("The behavior is already attached to another element.");
            if (pDependencyObject != null && !m_AssociatedType.IsInstanceOfType(pDependencyObject))
                throw new InvalidOperationException("The behavior cannot be attached to an element of type " + pDependencyObject.GetType().Name + ".");

            AssociatedObject = pDependencyObject;
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            AssociatedObject = null;
        }

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected Behavior() : base(typeof(T))
        {
        }

        protected new T AssociatedObject
        {
            get { return (T)base.AssociatedObject; }
        }
    }
}
