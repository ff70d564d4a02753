// Stand-in for Prism (Prism.DryIoc, Prism.Wpf), which the package registry here does not serve:
// only the members that this program calls, written from its callers.
using System;
using System.Windows;
using System.Windows.Markup;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Mvvm;

[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.DryIoc")]
[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Mvvm")]
[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Regions")]

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
    }

    public interface IContainerProvider
    {
        T Resolve<T>();
    }
}

namespace Prism.Modularity
{
    public interface IModuleCatalog
    {
    }

    public class ModuleCatalog : IModuleCatalog
    {
    }
}

namespace Prism.DryIoc
{
    /// <summary>
    /// Creates each resolved type with its parameterless constructor.
    /// </summary>
    public class DryIocContainerExtension : IContainerProvider, IContainerRegistry
    {
        public T Resolve<T>() => Activator.CreateInstance<T>();
    }

    /// <summary>
    /// At startup: the container, the registrations, the module catalog, then the shell, whose view
    /// model is wired before it becomes MainWindow and is shown.
    /// </summary>
    public abstract class PrismApplication : Application
    {
        public IContainerProvider Container { get; private set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            var container = new DryIocContainerExtension();
            Container = container;
            RegisterTypes(container);
            ConfigureModuleCatalog(new ModuleCatalog());
            var shell = CreateShell();
            ViewModelLocator.Wire(shell);
            MainWindow = shell;
            shell.Show();
        }

        protected abstract Window CreateShell();

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected virtual void ConfigureModuleCatalog(IModuleCatalog moduleCatalog)
        {
        }
    }
}
