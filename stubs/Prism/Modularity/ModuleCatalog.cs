// Stand-in for Prism's Prism.Modularity.ModuleCatalog: Prism is not served here (see README).
using System.Collections.Generic;

namespace Prism.Modularity
{
    /// <summary>
    /// The modules to load, in the order they were added.
    /// </summary>
    public interface IModuleCatalog
    {
        IEnumerable<ModuleInfo> Modules { get; }

        IModuleCatalog AddModule(ModuleInfo moduleInfo);
    }

    /// <summary>
    /// A catalogue kept in memory.
    /// </summary>
    public class ModuleCatalog : IModuleCatalog
    {
        private readonly List<ModuleInfo> modules = new List<ModuleInfo>();

        public IEnumerable<ModuleInfo> Modules
        {
            get { return this.modules; }
        }

        public IModuleCatalog AddModule(ModuleInfo moduleInfo)
        {
            this.modules.Add(moduleInfo);
            return this;
        }
    }
}
