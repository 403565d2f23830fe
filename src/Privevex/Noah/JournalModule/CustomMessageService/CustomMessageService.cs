using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Windows;
using Privevex.Noah.JournalModule.Infrastructure;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using Privevex.Noah.InternalComponents;

namespace Privevex.Noah.JournalModule.CustomMessageService
{
    public class CustomMessage : IViewDialog
    {
        public static readonly DependencyProperty IsRegisteredViewProperty;

        private readonly HashSet<FrameworkElement> _views;

        private readonly IViewMappings _viewMappings;

        public CustomMessage() : this(new ViewMappings())
        {
        }

        /// <summary>
        /// The container gives the one view-model-to-window mapping it holds.
        /// </summary>
        public CustomMessage(IViewMappings viewMappings)
        {
            _views = new HashSet<FrameworkElement>();
            _viewMappings = viewMappings;
        }

        static CustomMessage()
        {
            IsRegisteredViewProperty = DependencyProperty.RegisterAttached("IsRegisteredView", typeof(bool), typeof(CustomMessage), new UIPropertyMetadata(IsRegisteredViewPropertyChanged));
        }

        public ReadOnlyCollection<FrameworkElement> Views
        {
            get
            {
                return new ReadOnlyCollection<FrameworkElement>(_views.ToList());
            }
        }

        public void Register(FrameworkElement view)
        {
            Window owner = GetOwner(view);
            if (owner == null)
            {
                // Not in a window yet: registered once it is loaded.
                view.Loaded += LateRegister;
                return;
            }
            owner.Closed += OwnerClosed;
            _views.Add(view);
        }

        public void Unregister(FrameworkElement view)
        {
            view.Loaded -= LateRegister;
            _views.Remove(view);
        }

        public bool? ShowDialog<T>(object ownerViewModel, object viewModel) where T : Window
        {
            return ShowDialog(ownerViewModel, viewModel, typeof(T) == typeof(Window) ? null : typeof(T));
        }

        public MessageBoxResult ShowErrorMessageBox(string message, string caption)
        {
            return CustomMessageBox.ShowDialog(message, caption, MessageBoxButton.OK, MessageBoxImage.Error, 0x0409);
        }

        public MessageBoxResult ShowDialogMessageBox(object ownerViewModel, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, int languageID = 0x0409)
        {
            return CustomMessageBox.ShowDialog(FindOwnerWindow(ownerViewModel), messageBoxText, caption, button, icon, languageID);
        }

        public int ShowReadOnlyDialogWithTitle(string ReadOnlyConfirmationDescription, string ReadOnlyConfirmationOptionEdit, string ReadOnlyConfirmationOptionEditToolTip, string ReadOnlyConfirmationOptionCopy, string ReadOnlyConfirmationOptionCopyToolTip, string ReadOnlyConfirmationOptionNew, string ReadOnlyConfirmationOptionNewToolTip, string ReadOnlyConfirmationCancel, string title, int langaugeId)
        {
            return ReadOnlyModeDialogWindow.ShowDialog(ReadOnlyConfirmationDescription, ReadOnlyConfirmationOptionEdit, ReadOnlyConfirmationOptionEditToolTip, ReadOnlyConfirmationOptionCopy, ReadOnlyConfirmationOptionCopyToolTip, ReadOnlyConfirmationOptionNew, ReadOnlyConfirmationOptionNewToolTip, ReadOnlyConfirmationCancel, title, langaugeId);
        }

        public static bool GetIsRegisteredView(FrameworkElement target)
        {
            return (bool)target.GetValue(IsRegisteredViewProperty);
        }

        public static void SetIsRegisteredView(FrameworkElement target, bool value)
        {
            target.SetValue(IsRegisteredViewProperty, value);
        }

        private static void IsRegisteredViewPropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            // The view registers with the one dialog service the container holds.
            IViewDialog viewDialog = ServiceLocator.GetService<IViewDialog>();
            if ((bool)e.NewValue)
                viewDialog.Register((FrameworkElement)target);
            else
                viewDialog.Unregister((FrameworkElement)target);
        }

        private bool? ShowDialog(object ownerViewModel, object viewModel, Type dialogType)
        {
            // Without a window type, the window mapped to the view model's type is opened.
            Window dialog = (Window)Activator.CreateInstance(dialogType ?? _viewMappings.Resolve(viewModel.GetType()));
            dialog.DataContext = viewModel;
            dialog.Owner = FindOwnerWindow(ownerViewModel);
            return dialog.ShowDialog();
        }

        private Window FindOwnerWindow(object viewModel)
        {
            FrameworkElement view = _views.FirstOrDefault(v => v.DataContext == viewModel);
            return view == null ? null : GetOwner(view);
        }

        private void LateRegister(object sender, RoutedEventArgs e)
        {
            FrameworkElement view = (FrameworkElement)sender;
            view.Loaded -= LateRegister;
            Register(view);
        }

        private void OwnerClosed(object sender, EventArgs e)
        {
            foreach (FrameworkElement view in _views.Where(v => GetOwner(v) == sender).ToList())
                Unregister(view);
        }

        private Window GetOwner(FrameworkElement view)
        {
            return Window.GetWindow(view);
        }
    }
}

namespace Privevex.Noah.JournalModule.CustomMessageService
{
    public class CustomMessageService : IModule
    {
        private IUnityContainer _container;

        public CustomMessageService(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            _container.RegisterSingleton<IViewDialog, CustomMessage>();
            _container.RegisterSingleton<IViewMappings, ViewMappings>();
        }
    }
}

namespace Privevex.Noah.JournalModule.CustomMessageService
{
    public class ViewMappings : IViewMappings
    {
        private IDictionary<Type, Type> mappings;

        public ViewMappings()
        {
            mappings = new Dictionary<Type, Type>();
        }

        public void Register(Type viewModelType, Type windowType)
        {
            mappings[viewModelType] = windowType;
        }

        /// <summary>
        /// Null for a view-model type that has no window registered.
        /// </summary>
        public Type Resolve(Type viewModelType)
        {
            Type windowType;
            return mappings.TryGetValue(viewModelType, out windowType) ? windowType : null;
        }
    }
}

namespace JournalModule.CustomMessageService.Localeresources
{
    [DebuggerNonUserCode]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class LocaleResources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal LocaleResources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager("JournalModule.CustomMessageService.Localeresources.LocaleResources", typeof(LocaleResources).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string tbCanSwitchPatient
        {
            get
            {
                return ResourceManager.GetString("tbCanSwitchPatient", resourceCulture);
            }
        }

        internal static string tbSwitchPatient
        {
            get
            {
                return ResourceManager.GetString("tbSwitchPatient", resourceCulture);
            }
        }
    }
}

namespace JournalModule.CustomMessageService.Properties
{
    [DebuggerNonUserCode]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager("JournalModule.CustomMessageService.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
    }
}

namespace JournalModule.CustomMessageService.Properties
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance;

        static Settings()
        {
            defaultInstance = (Settings)SettingsBase.Synchronized(new Settings());
        }

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        public Settings()
        {
        }
    }
}
