// Stand-in for Prism's Prism.Modularity.IModule: Prism is not served here (see README).
namespace Prism.Modularity
{
    /// <summary>
    /// A part of the program that the bootstrapper makes and initializes at start.
    /// </summary>
    public interface IModule
    {
        void Initialize();
    }
}
