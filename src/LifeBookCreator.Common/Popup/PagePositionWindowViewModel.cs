/*
 * Moves one page a single step up or down inside the caller's page collection, then renumbers
 * every page's Id from 1 in the new order. Each command runs its move method, and its CanExecute
 * blocks moving the first page up or the last page down. Both commands re-check CanExecute when
 * LifeBookPages raises a property change, which each move raises itself after renumbering. The
 * collection is changed in place, so the caller sees the new order and Ids directly.
 */
using LifeBookCreator.Common.BaseClasses;
using Prism.Commands;
using System.Collections.ObjectModel;
using System.Linq;

namespace LifeBookCreator.Common.Popup
{
    /// <summary>
    /// Dialog model that moves the page it was opened for within the given page collection, in
    /// place, so the caller's list sees each move directly.
    /// </summary>
    public class PagePositionWindowViewModel : ValidatableBindableBase
    {
        public PagePositionWindowViewModel(ObservableCollection<LifeBookPage> pages, LifeBookPage clickedPage)
        {
            LifeBookPages = pages;
            SelectedItem = clickedPage;
            MovePageUp = new DelegateCommand(MoveUp, CanMoveUp);
            MovePageUp.ObservesProperty(() => LifeBookPages);
            MovePageDown = new DelegateCommand(MoveDown, CanMoveDown);
            MovePageDown.ObservesProperty(() => LifeBookPages);
        }

        private ObservableCollection<LifeBookPage> lifeBookPages;

        public ObservableCollection<LifeBookPage> LifeBookPages
        {
            get { return lifeBookPages; }
            set { SetProperty(ref lifeBookPages, value); }
        }

        public DelegateCommand MovePageDown { get; private set; }

        public DelegateCommand MovePageUp { get; private set; }

        private LifeBookPage selectedItem;

        public LifeBookPage SelectedItem
        {
            get { return selectedItem; }
            private set { SetProperty(ref selectedItem, value); }
        }

        private bool CanMoveDown()
        {
            // Last() throws on an empty collection, so this needs at least one page; First() in
            // CanMoveUp has the same need.
            return !(LifeBookPages.Last() == SelectedItem);
        }

        private bool CanMoveUp()
        {
            return !(LifeBookPages.First() == SelectedItem);
        }

        private void MoveDown()
        {
            int selectedItemIndex = LifeBookPages.IndexOf(SelectedItem);
            LifeBookPages.Move(selectedItemIndex, selectedItemIndex + 1);
            SetTheId();
            // Move only raises CollectionChanged, so this notification is what makes both commands
            // re-check; after page 2 moves to the top, MovePageUp becomes disabled.
            OnPropertyChanged(nameof(LifeBookPages));
        }

        private void MoveUp()
        {
            int selectedItemIndex = LifeBookPages.IndexOf(SelectedItem);
            LifeBookPages.Move(selectedItemIndex, selectedItemIndex - 1);
            SetTheId();
            OnPropertyChanged(nameof(LifeBookPages));
        }

        private void SetTheId()
        {
            // Ids follow position, e.g. pages A, B, C with C moved up become A "1", C "2", B "3".
            int i = 1;
            foreach (var item in LifeBookPages)
            {
                item.Id = i.ToString();
                ++i;
            }
        }
    }
}
