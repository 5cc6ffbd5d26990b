/*
 * Holds the template names offered for choice and the chosen one, preset to the caller's current
 * template. The names are copied into a new observable collection, so changes to TemplateList
 * don't reach the caller's list.
 */
using LifeBookCreator.Common.BaseClasses;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LifeBookCreator.Common.Popup
{
    public class TemplateSelectionWindowViewModel : ValidatableBindableBase
    {
        private string selectedItem;

        public TemplateSelectionWindowViewModel(List<string> templates, string currentTemplate)
        {
            TemplateList = new ObservableCollection<string>(templates);
            SelectedItem = currentTemplate;
        }

        #region Properties

        public string SelectedItem
        {
            get { return selectedItem; }
            set { SetProperty(ref selectedItem, value); }
        }

        public ObservableCollection<string> TemplateList { get; set; }

        #endregion Properties
    }
}
