// Stand-in for HandyControl's interactivity triggers, which the package registry here does not
// serve: an EventTrigger runs its actions' commands when the named event of its element fires.
using System;
using System.Collections.Specialized;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;

namespace HandyControl.Interactivity
{
    public static class Interaction
    {
        // Registered under another name, so that XAML goes through GetTriggers.
        private static readonly DependencyProperty TriggersProperty =
            DependencyProperty.RegisterAttached("ShadowTriggers", typeof(FreezableCollection<EventTrigger>), typeof(Interaction));

        /// <summary>
        /// Kept as a value of the element, the collection and its actions get the element's
        /// DataContext for their bindings.
        /// </summary>
        public static FreezableCollection<EventTrigger> GetTriggers(DependencyObject obj)
        {
            if (obj.GetValue(TriggersProperty) is not FreezableCollection<EventTrigger> triggers)
            {
                triggers = new FreezableCollection<EventTrigger>();
                ((INotifyCollectionChanged)triggers).CollectionChanged += (sender, e) =>
                {
                    foreach (EventTrigger trigger in e.NewItems)
                    {
                        trigger.Attach(obj);
                    }
                };
                obj.SetValue(TriggersProperty, triggers);
            }
            return triggers;
        }
    }

    [ContentProperty(nameof(Actions))]
    public class EventTrigger : Freezable
    {
        private static readonly DependencyProperty ActionsProperty =
            DependencyProperty.Register("ShadowActions", typeof(FreezableCollection<InvokeCommandAction>), typeof(EventTrigger));

        public EventTrigger()
        {
            SetValue(ActionsProperty, new FreezableCollection<InvokeCommandAction>());
        }

        public string EventName { get; set; }

        public FreezableCollection<InvokeCommandAction> Actions => (FreezableCollection<InvokeCommandAction>)GetValue(ActionsProperty);

        /// <summary>
        /// The handler added here is never removed, whereas HandyControl's triggers unhook their
        /// event when they are detached.
        /// </summary>
        internal void Attach(DependencyObject element)
        {
            EventInfo info = element.GetType().GetEvent(EventName);
            MethodInfo handler = typeof(EventTrigger).GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance);
            info.AddEventHandler(element, Delegate.CreateDelegate(info.EventHandlerType, this, handler));
        }

        private void OnEvent(object sender, EventArgs e)
        {
            foreach (var action in Actions)
            {
                action.Invoke();
            }
        }

        protected override Freezable CreateInstanceCore() => new EventTrigger();
    }

    public class InvokeCommandAction : Freezable
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register(nameof(Command), typeof(ICommand), typeof(InvokeCommandAction));

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        internal void Invoke()
        {
            // Passes null as the parameter here. HandyControl's InvokeCommandAction passes its
            // CommandParameter, which this class lacks.
            if (Command != null && Command.CanExecute(null))
            {
                Command.Execute(null);
            }
        }

        protected override Freezable CreateInstanceCore() => new InvokeCommandAction();
    }
}
