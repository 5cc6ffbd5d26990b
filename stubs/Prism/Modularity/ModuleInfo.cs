// Stand-in for Prism's Prism.Modularity.ModuleInfo: Prism is not served here (see README).
namespace Prism.Modularity
{
    /// <summary>
    /// Names a module and its type (an assembly-qualified type name).
    /// </summary>
    public class ModuleInfo
    {
        public string ModuleName { get; set; }

        public string ModuleType { get; set; }
    }
}
