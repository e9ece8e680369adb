// Stand-in for Caliburn.Micro's WPF part, which is not served. It holds what the tools rely on:
// finding XView for XViewModel, binding a view's x:Name elements to the view-model's properties
// and methods, showing the root window and closing it from the view-model, and the ActionMessage
// that a trigger uses to call a view-model method.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Interactivity;

namespace Caliburn.Micro
{
    public static class ViewLocator
    {
        /// <summary>
        /// A.ViewModels.BViewModel is shown by A.Views.BView, looked up in the model's assembly
        /// first and then in every loaded one.
        /// </summary>
        public static UIElement LocateForModel(object model)
        {
            var name = model.GetType().FullName.Replace(".ViewModels.", ".Views.");
            name = name.Substring(0, name.Length - "Model".Length);
            var type = model.GetType().Assembly.GetType(name)
                ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
            return type == null ? null : (UIElement)Activator.CreateInstance(type);
        }
    }

    public static class ViewModelBinder
    {
        public static void Bind(object model, DependencyObject view)
        {
            var element = view as FrameworkElement;
            if (element == null)
            {
                return;
            }

            element.DataContext = model;
            (model as IViewAware)?.AttachView(view, null);

            var modelType = model.GetType();
            foreach (var named in NamedElements(element).ToList())
            {
                var property = modelType.GetProperty(named.Name);
                var method = modelType.GetMethod(named.Name, Type.EmptyTypes);
                if (property != null)
                {
                    BindProperty(model, property, named);
                }
                else if (method != null && named is ButtonBase button)
                {
                    button.Click += (s, e) => method.Invoke(model, null);
                    if (modelType.GetProperty("Can" + named.Name) != null)
                    {
                        button.SetBinding(UIElement.IsEnabledProperty, new Binding("Can" + named.Name));
                    }
                }
            }
        }

        /// <summary>
        /// A ContentControl shows the view of the model its property holds, so ActiveItem shows
        /// the view of the active screen; other elements bind their main property to it.
        /// </summary>
        private static void BindProperty(object model, PropertyInfo property, FrameworkElement element)
        {
            var mode = property.CanWrite ? BindingMode.TwoWay : BindingMode.OneWay;
            if (element is ContentControl content && !(element is ButtonBase))
            {
                void Show()
                {
                    var value = property.GetValue(model);
                    var view = value == null || value is string ? null : ViewLocator.LocateForModel(value);
                    if (view != null)
                    {
                        Bind(value, view);
                    }
                    content.Content = view ?? value;
                }
                Show();
                if (model is INotifyPropertyChanged notify)
                {
                    notify.PropertyChanged += (s, e) => { if (e.PropertyName == property.Name) Show(); };
                }
                return;
            }

            DependencyProperty target = element is ToggleButton ? ToggleButton.IsCheckedProperty
                : element is TextBox ? TextBox.TextProperty
                : element is TextBlock ? TextBlock.TextProperty
                : element is RangeBase ? RangeBase.ValueProperty
                : element is Selector ? Selector.SelectedItemProperty
                : element is ItemsControl ? ItemsControl.ItemsSourceProperty
                : element is Image ? Image.SourceProperty
                : UIElement.VisibilityProperty;
            if (element is Selector && typeof(System.Collections.IEnumerable).IsAssignableFrom(property.PropertyType))
            {
                target = ItemsControl.ItemsSourceProperty;
            }
            element.SetBinding(target, new Binding(property.Name) { Mode = mode });
        }

        private static IEnumerable<FrameworkElement> NamedElements(DependencyObject root)
        {
            foreach (var child in LogicalTreeHelper.GetChildren(root).OfType<DependencyObject>())
            {
                if (child is FrameworkElement element && !string.IsNullOrEmpty(element.Name))
                {
                    yield return element;
                }
                foreach (var nested in NamedElements(child))
                {
                    yield return nested;
                }
            }
        }
    }

    public class WindowManager
    {
        static WindowManager()
        {
            PlatformProvider.Current = new WindowPlatformProvider();
        }

        /// <summary>
        /// Shows the model's view as a window. Closing asks the model's CanCloseAsync and the
        /// closed window deactivates the model.
        /// </summary>
        public virtual Task ShowWindowAsync(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            var window = (Window)ViewLocator.LocateForModel(rootModel);
            ViewModelBinder.Bind(rootModel, window);
            if (rootModel is IHaveDisplayName named && !string.IsNullOrEmpty(named.DisplayName))
            {
                window.Title = named.DisplayName;
            }
            if (rootModel is IGuardClose guard)
            {
                window.Closing += (s, e) => e.Cancel = e.Cancel || !guard.CanCloseAsync(CancellationToken.None).Result;
            }
            if (rootModel is IDeactivate deactivate)
            {
                window.Closed += (s, e) => deactivate.DeactivateAsync(true, CancellationToken.None);
            }
            if (Application.Current != null && Application.Current.MainWindow == null)
            {
                Application.Current.MainWindow = window;
            }
            window.Show();
            return (rootModel as IActivate)?.ActivateAsync(CancellationToken.None) ?? Task.CompletedTask;
        }
    }

    internal class WindowPlatformProvider : DefaultPlatformProvider
    {
        public override Func<CancellationToken, Task> GetViewCloseAction(object viewModel, ICollection<object> views, bool? dialogResult)
        {
            return cancellationToken =>
            {
                foreach (var window in views.OfType<Window>().ToList())
                {
                    window.Close();
                }
                return Task.CompletedTask;
            };
        }
    }

    /// <summary>
    /// Calls the named method of the view-model behind the element the trigger is attached to,
    /// with Parameter as its one argument when Parameter is set.
    /// </summary>
    public class ActionMessage : System.Windows.Interactivity.TriggerAction
    {
        public string MethodName { get; set; }

        public string Parameter { get; set; }

        public override void Invoke(object parameter)
        {
            var model = (AssociatedObject as FrameworkElement)?.DataContext;
            var method = model?.GetType().GetMethods().FirstOrDefault(m => m.Name == MethodName && m.GetParameters().Length == (Parameter == null ? 0 : 1));
            if (method != null)
            {
                method.Invoke(model, Parameter == null ? null : new[] { Convert.ChangeType(Parameter, method.GetParameters()[0].ParameterType) });
            }
        }
    }
}
