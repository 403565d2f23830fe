// Stand-in for Prism 4: Microsoft.Practices.Prism.Modularity.IModule, a module's start-up entry.
namespace Microsoft.Practices.Prism.Modularity
{
    public interface IModule
    {
        void Initialize();
    }
}
