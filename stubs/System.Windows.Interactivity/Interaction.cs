// Stand-in for System.Windows.Interactivity, which is not served. It holds what the tools' views
// use: the Interaction.Triggers attached list, triggers attached to an element, a trigger on an
// event, and the actions a trigger runs when it fires.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Markup;

namespace System.Windows.Interactivity
{
    public static class Interaction
    {
        public static readonly DependencyProperty TriggersProperty = DependencyProperty.RegisterAttached("ShadowTriggers",
            typeof(TriggerCollection), typeof(Interaction), new PropertyMetadata(null));

        /// <summary>
        /// The list is created on first read and attaches each trigger added to it to the element.
        /// </summary>
        public static TriggerCollection GetTriggers(DependencyObject element)
        {
            var triggers = (TriggerCollection)element.GetValue(TriggersProperty);
            if (triggers == null)
            {
                triggers = new TriggerCollection(element);
                element.SetValue(TriggersProperty, triggers);
            }
            return triggers;
        }
    }

    public class TriggerCollection : Collection<TriggerBase>
    {
        private readonly DependencyObject owner;

        public TriggerCollection(DependencyObject owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, TriggerBase item)
        {
            base.InsertItem(index, item);
            item.Attach(owner);
        }
    }

    [ContentProperty("Actions")]
    public abstract class TriggerBase : DependencyObject
    {
        public Collection<TriggerAction> Actions { get; } = new Collection<TriggerAction>();

        protected DependencyObject AssociatedObjectBase { get; private set; }

        public void Attach(DependencyObject element)
        {
            AssociatedObjectBase = element;
            foreach (var action in Actions)
            {
                action.AssociatedObject = element;
            }
            OnAttached();
        }

        protected virtual void OnAttached()
        {
        }

        protected void InvokeActions(object parameter)
        {
            foreach (var action in Actions)
            {
                action.AssociatedObject = AssociatedObjectBase;
                action.Invoke(parameter);
            }
        }
    }

    public abstract class TriggerBase<T> : TriggerBase where T : DependencyObject
    {
        protected T AssociatedObject
        {
            get { return (T)AssociatedObjectBase; }
        }
    }

    /// <summary>
    /// Runs its actions when the element raises the named event.
    /// </summary>
    public class EventTrigger : TriggerBase<FrameworkElement>
    {
        public string EventName { get; set; }

        protected override void OnAttached()
        {
            var handler = GetType().GetMethod(nameof(OnEvent), Reflection.BindingFlags.NonPublic | Reflection.BindingFlags.Instance);
            var eventInfo = AssociatedObject.GetType().GetEvent(EventName);
            eventInfo.AddEventHandler(AssociatedObject, Delegate.CreateDelegate(eventInfo.EventHandlerType, this, handler));
        }

        private void OnEvent(object sender, EventArgs e)
        {
            InvokeActions(e);
        }
    }

    public abstract class TriggerAction : DependencyObject
    {
        public DependencyObject AssociatedObject { get; internal set; }

        public abstract void Invoke(object parameter);
    }
}
