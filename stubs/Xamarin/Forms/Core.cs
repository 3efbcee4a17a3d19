// Stand-in for Xamarin.Forms (bindable objects, bindings, the element tree, Application, DependencyService, Device):
// bindings are kept up to date by property name; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

[assembly: InternalsVisibleTo("Device")]

namespace Xamarin.Forms
{
    public class BindableProperty
    {
        public string PropertyName { get; private set; }

        public object DefaultValue { get; private set; }

        public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue = null, BindingMode defaultBindingMode = BindingMode.OneWay)
        {
            return new BindableProperty { PropertyName = propertyName, DefaultValue = defaultValue };
        }
    }

    public class Binding
    {
        public Binding(string path)
        {
            Path = path;
        }

        public string Path { get; }
    }

    // One binding of a target's property to a path from the target's BindingContext; re-read when any object on the path changes.
    internal class BindingExpression
    {
        private readonly BindableObject _target;
        private readonly string _property;
        private readonly Binding _binding;
        private readonly List<INotifyPropertyChanged> _sources = new List<INotifyPropertyChanged>();

        public BindingExpression(BindableObject target, string property, Binding binding)
        {
            _target = target;
            _property = property;
            _binding = binding;
        }

        public void Apply(object context)
        {
            foreach (var source in _sources)
                source.PropertyChanged -= OnSourceChanged;
            _sources.Clear();

            var value = context;
            foreach (var part in _binding.Path.Split('.').Where(p => p.Length > 0 && p != "."))
            {
                if (value == null)
                    break;
                if (value is INotifyPropertyChanged notifier)
                {
                    notifier.PropertyChanged += OnSourceChanged;
                    _sources.Add(notifier);
                }
                value = value.GetType().GetProperty(part)?.GetValue(value);
            }

            var property = _target.GetType().GetProperty(_property);
            property.SetValue(_target, Xaml.XamlLoader.ConvertTo(value, property.PropertyType));
        }

        private void OnSourceChanged(object sender, PropertyChangedEventArgs e)
        {
            Apply(_target.BindingContext);
        }
    }

    public class BindableObject : INotifyPropertyChanged
    {
        private readonly Dictionary<BindableProperty, object> _values = new Dictionary<BindableProperty, object>();
        private readonly List<BindingExpression> _bindings = new List<BindingExpression>();
        private object _bindingContext;
        private bool _isContextSet;

        public event PropertyChangedEventHandler PropertyChanged;

        public object BindingContext
        {
            get { return _bindingContext; }
            set
            {
                _isContextSet = value != null;
                SetContext(value);
            }
        }

        public object GetValue(BindableProperty property)
        {
            return _values.TryGetValue(property, out var value) ? value : property.DefaultValue;
        }

        public void SetValue(BindableProperty property, object value)
        {
            _values[property] = value;
            OnPropertyChanged(property.PropertyName);
        }

        internal void SetBinding(string propertyName, Binding binding)
        {
            var expression = new BindingExpression(this, propertyName, binding);
            _bindings.Add(expression);
            expression.Apply(_bindingContext);
        }

        internal void SetInheritedContext(object context)
        {
            if (!_isContextSet)
                SetContext(context);
        }

        private void SetContext(object context)
        {
            _bindingContext = context;
            foreach (var binding in _bindings.ToList())
                binding.Apply(context);
            OnBindingContextChanged();
        }

        protected virtual void OnBindingContextChanged()
        {
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class Element : BindableObject
    {
        private Element _parent;
        internal Dictionary<string, object> NameScope;

        public Element Parent
        {
            get { return _parent; }
            set
            {
                _parent = value;
                if (value != null)
                    SetInheritedContext(value.BindingContext);
            }
        }

        // Attached values (AbsoluteLayout.*, Grid.*) are kept as written; nothing lays them out.
        public Dictionary<string, string> AttachedValues { get; } = new Dictionary<string, string>();

        public virtual IEnumerable<Element> LogicalChildren => Enumerable.Empty<Element>();

        public T FindByName<T>(string name)
        {
            return NameScope != null && NameScope.TryGetValue(name, out var value) ? (T)value : default(T);
        }

        protected T Adopt<T>(T child) where T : Element
        {
            if (child != null)
                child.Parent = this;
            return child;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            foreach (var child in LogicalChildren.ToList())
                child.SetInheritedContext(BindingContext);
        }
    }

    // A collection of child elements that sets each child's Parent as it is added.
    public class ElementCollection<T> : ObservableCollection<T> where T : Element
    {
        private readonly Element _owner;

        public ElementCollection(Element owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            item.Parent = _owner;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class Application : Element
    {
        private Page _mainPage;

        public Application()
        {
            Current = this;
            Device.MainContext = SynchronizationContext.Current;
        }

        public static Application Current { get; set; }

        public ResourceDictionary Resources { get; set; } = new ResourceDictionary();

        public Page MainPage
        {
            get { return _mainPage; }
            set { _mainPage = Adopt(value); }
        }

        public override IEnumerable<Element> LogicalChildren => new Element[] { MainPage }.Where(p => p != null);

        public void SendStart()
        {
            OnStart();
        }

        protected virtual void OnStart()
        {
        }
    }

    public static class DependencyService
    {
        private static readonly List<Type> Types = new List<Type>();
        private static readonly Dictionary<Type, object> Instances = new Dictionary<Type, object>();

        public static void Register<T>() where T : class
        {
            Types.Remove(typeof(T));
            Types.Add(typeof(T));
            Instances.Remove(typeof(T));
        }

        public static T Get<T>(DependencyFetchTarget fetchTarget = DependencyFetchTarget.GlobalInstance) where T : class
        {
            var type = Types.LastOrDefault(t => typeof(T).IsAssignableFrom(t));
            if (type == null)
                return null;
            if (fetchTarget == DependencyFetchTarget.NewInstance)
                return (T)Activator.CreateInstance(type);
            if (!Instances.TryGetValue(type, out var instance))
                Instances[type] = instance = Activator.CreateInstance(type);
            return (T)instance;
        }
    }

    public static class Device
    {
        public const string Android = "Android";
        public const string iOS = "iOS";

        // The phone's main thread, taken when the Application is created; null runs work where it is asked for.
        internal static SynchronizationContext MainContext;

        public static string RuntimePlatform => Android;

        public static void BeginInvokeOnMainThread(Action action)
        {
            if (MainContext == null)
                action();
            else
                MainContext.Post(_ => action(), null);
        }

        public static void OpenUri(Uri uri)
        {
            Console.WriteLine($"open {uri}");
        }

        public static double GetNamedSize(NamedSize size, Type targetElementType)
        {
            switch (size)
            {
                case NamedSize.Micro:
                    return 10;
                case NamedSize.Medium:
                    return 17;
                case NamedSize.Large:
                    return 22;
                default:
                    return 14;
            }
        }
    }

    // The phone's user: a question the app asks (an alert, the file picker) is printed and waits for a typed line.
    public static class Prompt
    {
        private static TaskCompletionSource<string> _pending;

        public static bool IsAsking => _pending != null;

        public static Task<string> Ask(string question)
        {
            Console.WriteLine(question);
            _pending = new TaskCompletionSource<string>();
            return _pending.Task;
        }

        public static void Answer(string line)
        {
            var pending = _pending;
            _pending = null;
            pending?.SetResult(line);
        }
    }

    public class Command : ICommand
    {
        private readonly Action _execute;

        public Command(Action execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter)
        {
            _execute();
        }
    }
}
