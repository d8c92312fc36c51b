/*
 * Binds any event of a visual element to a command: on attach it finds the event named by
 * EventName through reflection, hooks a delegate to onEvent, and on each raise executes Command
 * with CommandParameter or the event's args. It keeps its binding context equal to the element's,
 * so bindings on Command and CommandParameter resolve against the page's view model. EventName is
 * read only when the behavior is attached, so it must be set before that and later changes are not
 * picked up.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Behaviors
{
    /// <summary>
    /// Runs Command when the element raises the event named EventName.
    /// </summary>
    public class EventToCommandBehavior : Behavior<VisualElement>
    {
        public static readonly BindableProperty EventNameProperty =
            BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior));

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(EventToCommandBehavior));

        /// <summary>
        /// Kept so the binding context can follow the element and the same delegate can be removed
        /// on detach, since removing a handler needs the identical delegate instance.
        /// </summary>
        private VisualElement element;
        private EventInfo eventInfo;
        private Delegate handler;

        public string EventName
        {
            get => (string)GetValue(EventNameProperty);
            set => SetValue(EventNameProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        protected override void OnAttachedTo(VisualElement bindable)
        {
            base.OnAttachedTo(bindable);
            element = bindable;
            // A behavior does not inherit the element's binding context, so it follows it here.
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += onBindingContextChanged;

            eventInfo = bindable.GetType().GetRuntimeEvent(EventName)
                ?? throw new ArgumentException($"{nameof(EventToCommandBehavior)}: no event '{EventName}' on {bindable.GetType().Name}.");
            // onEvent takes (object, EventArgs), so it can be bound to any handler type whose args
            // derive from EventArgs, e.g. EventHandler<FocusEventArgs> for Focused.
            handler = GetType().GetTypeInfo().GetDeclaredMethod(nameof(onEvent)).CreateDelegate(eventInfo.EventHandlerType, this);
            eventInfo.AddEventHandler(bindable, handler);
        }

        protected override void OnDetachingFrom(VisualElement bindable)
        {
            eventInfo.RemoveEventHandler(bindable, handler);
            bindable.BindingContextChanged -= onBindingContextChanged;
            element = null;
            base.OnDetachingFrom(bindable);
        }

        private void onBindingContextChanged(object sender, EventArgs e)
        {
            BindingContext = element.BindingContext;
        }

        private void onEvent(object sender, EventArgs e)
        {
            // Without a CommandParameter the command receives the event args themselves, e.g.
            // FocusEventArgs; CanExecute sees the same value.
            var parameter = CommandParameter ?? e;
            if (Command != null && Command.CanExecute(parameter))
            {
                Command.Execute(parameter);
            }
        }
    }
}
