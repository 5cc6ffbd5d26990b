// Stand-in for Prism's Prism.Unity navigation registration: Prism is not served here (see README).
using Unity;

namespace Prism.Unity
{
    public static class UnityExtensions
    {
        /// <summary>
        /// Registers a view under a name, so that region navigation to that name can make it.
        /// </summary>
        public static IUnityContainer RegisterTypeForNavigation<T>(this IUnityContainer container, string name)
        {
            return container.RegisterType(typeof(object), typeof(T), name);
        }
    }
}
