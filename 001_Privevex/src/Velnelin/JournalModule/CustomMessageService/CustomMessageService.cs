using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows;
using Privevex.Noah.JournalModule.Infrastructure;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using JournalModule.CustomMessageService.Localeresources;
using JournalModule.CustomMessageService.Properties;

namespace Privevex.Noah.JournalModule.CustomMessageService
{
    public class CustomMessage : IViewDialog
    {
        public static readonly DependencyProperty IsRegisteredViewProperty;

        private readonly HashSet<FrameworkElement> _views;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomMessage()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static CustomMessage()
        {
            IsRegisteredViewProperty = DependencyProperty.RegisterAttached("IsRegisteredView", typeof(bool), typeof(CustomMessage), new UIPropertyMetadata(IsRegisteredViewPropertyChanged));
        }

        public ReadOnlyCollection<FrameworkElement> Views
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(ReadOnlyCollection<FrameworkElement>);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Register(FrameworkElement view)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Unregister(FrameworkElement view)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool? ShowDialog<T>(object ownerViewModel, object viewModel) where T : Window
        {
            return default(bool?);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MessageBoxResult ShowErrorMessageBox(string message, string caption)
        {
            return default(MessageBoxResult);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MessageBoxResult ShowDialogMessageBox(object ownerViewModel, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, int languageID = 0x0409)
        {
            return default(MessageBoxResult);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ShowReadOnlyDialogWithTitle(string ReadOnlyConfirmationDescription, string ReadOnlyConfirmationOptionEdit, string ReadOnlyConfirmationOptionEditToolTip, string ReadOnlyConfirmationOptionCopy, string ReadOnlyConfirmationOptionCopyToolTip, string ReadOnlyConfirmationOptionNew, string ReadOnlyConfirmationOptionNewToolTip, string ReadOnlyConfirmationCancel, string title, int langaugeId)
        {
            return default(int);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool GetIsRegisteredView(FrameworkElement target)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetIsRegisteredView(FrameworkElement target, bool value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void IsRegisteredViewPropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool? ShowDialog(object ownerViewModel, object viewModel, Type dialogType)
        {
            return default(bool?);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Window FindOwnerWindow(object viewModel)
        {
            return default(Window);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LateRegister(object sender, RoutedEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OwnerClosed(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Window GetOwner(FrameworkElement view)
        {
            return default(Window);
        }
    }
}

namespace Privevex.Noah.JournalModule.CustomMessageService
{
    public class CustomMessageService : IModule
    {
        private IUnityContainer _container;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomMessageService(IUnityContainer container)
        {
            _container = container;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ViewMappings()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Register(Type viewModelType, Type windowType)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Type Resolve(Type viewModelType)
        {
            return default(Type);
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal LocaleResources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(ResourceManager);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(CultureInfo);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        internal static string tbCanSwitchPatient
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(string);
            }
        }

        internal static string tbSwitchPatient
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(string);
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(ResourceManager);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(CultureInfo);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        static Settings()
        {
            defaultInstance = (Settings)SettingsBase.Synchronized(new Settings());
        }

        public static Settings Default
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(Settings);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Settings()
        {
        }
    }
}
