using Prism.Mvvm;

namespace LifeBookCreator.Common.BaseClasses
{
    /// <summary>
    /// The base of the dialogs' view models.
    /// </summary>
    public class ValidatableBindableBase : BindableBase
    {
    }
}
