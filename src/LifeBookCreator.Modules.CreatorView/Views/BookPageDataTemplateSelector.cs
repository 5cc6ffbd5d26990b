/*
 * Chooses the DataTemplate for a LifeBookPage by matching the page's Template string to a resource
 * key of the same name and looking that key up from the container. Each call also subscribes a
 * one-shot handler to the page's PropertyChanged. When Template changes, the handler detaches
 * itself and re-assigns the selector on the ContentPresenter, so WPF selects again and
 * SelectTemplate subscribes anew. Items that are not a LifeBookPage, and template names outside
 * the listed set, get a null template.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using LifeBookCreator.Common;


namespace LifeBookCreator.Modules.CreatorView.Views
{
    class BookPageDataTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var element = container as FrameworkElement;
            var pageItem = item as LifeBookPage;
            // Non-page items get no template and no change handler.
            if (pageItem == null)
            {
                return null;
            }

            //Templates aren't "live", so we listen for these changes and fetch the needed template again
            PropertyChangedEventHandler changedDelegate = null;
            // The handler variable is declared first and assigned afterwards so that the lambda
            // can refer to itself when it detaches.
            changedDelegate = (o, args) =>
            {
                if (args.PropertyName != "Template")
                {
                    return;
                }

                // Detaching first keeps one handler per selection, because the reselection below
                // leads to a new SelectTemplate call that subscribes its own.
                pageItem.PropertyChanged -= changedDelegate;
                // The hard cast expects the container to be a ContentPresenter; any other
                // container type throws InvalidCastException here.
                var presenter = (ContentPresenter)container;
                // Clearing to null first matters: assigning the same selector again would not
                // count as a property change, so WPF would not pick a template anew.
                presenter.ContentTemplateSelector = null;
                presenter.ContentTemplateSelector = this;
            };

            pageItem.PropertyChanged += changedDelegate;

            var templateKey = string.Empty;

            // Each case label and its key come from the same member name, so the resource key
            // equals the Template string; for example, "TwoImagesPageDataTemplate" looks up the
            // resource keyed "TwoImagesPageDataTemplate".
            switch (pageItem.Template)
            {

                case nameof(LifeBookCreator.Common.Constant.Templates.TitlePageDataTemplate):
                    templateKey = nameof(Constant.Templates.TitlePageDataTemplate);
                    break;
                case nameof(LifeBookCreator.Common.Constant.Templates.EmptyPageDataTemplate):
                    templateKey = nameof(Constant.Templates.EmptyPageDataTemplate);
                    break;
                case nameof(LifeBookCreator.Common.Constant.Templates.TextPageDataTemplate):
                    templateKey = nameof(Constant.Templates.TextPageDataTemplate);
                    break;
                case nameof(LifeBookCreator.Common.Constant.Templates.OneImagePageDataTemplate):
                    templateKey = nameof(Constant.Templates.OneImagePageDataTemplate);
                    break;
                case nameof(LifeBookCreator.Common.Constant.Templates.OneVideoPageDataTemplate):
                    templateKey = nameof(Constant.Templates.OneVideoPageDataTemplate);
                    break;
                case nameof(LifeBookCreator.Common.Constant.Templates.TwoImagesPageDataTemplate):
                    templateKey = nameof(Constant.Templates.TwoImagesPageDataTemplate);
                    break;
                case nameof(LifeBookCreator.Common.Constant.Templates.TwoVideosPageDataTemplate):
                    templateKey = nameof(Constant.Templates.TwoVideosPageDataTemplate);
                    break;
                case nameof(LifeBookCreator.Common.Constant.Templates.ThreeImagesPageDataTemplate):
                    templateKey = nameof(Constant.Templates.ThreeImagesPageDataTemplate);
                    break;
                case nameof(LifeBookCreator.Common.Constant.Templates.FourImagesPageDataTemplate):
                    templateKey = nameof(Constant.Templates.FourImagesPageDataTemplate);
                    break;
                case nameof(LifeBookCreator.Common.Constant.Templates.OneVideoWithTitlePageDataTemplate):
                    templateKey = nameof(Constant.Templates.OneVideoWithTitlePageDataTemplate);
                    break;
                case nameof(LifeBookCreator.Common.Constant.Templates.OneImageWithTitlePageDataTemplate):
                    templateKey = nameof(Constant.Templates.OneImageWithTitlePageDataTemplate);
                    break;
                case nameof(LifeBookCreator.Common.Constant.Templates.TwoVideosWithTitlesPageDataTemplate):
                    templateKey = nameof(Constant.Templates.TwoVideosWithTitlesPageDataTemplate);
                    break;
                case nameof(LifeBookCreator.Common.Constant.Templates.TwoImagesWithTitlesPageDataTemplate):
                    templateKey = nameof(Constant.Templates.TwoImagesWithTitlesPageDataTemplate);
                    break;
                case nameof(LifeBookCreator.Common.Constant.Templates.ThreeImagesWithTitlesPageDataTemplate):
                    templateKey = nameof(Constant.Templates.ThreeImagesWithTitlesPageDataTemplate);
                    break;
                case nameof(LifeBookCreator.Common.Constant.Templates.FourImagesWithTitlesPageDataTemplate):
                    templateKey = nameof(Constant.Templates.FourImagesWithTitlesPageDataTemplate);
                    break;
                // Unlisted names return null before any lookup, while the change handler stays
                // subscribed.
                default:
                    return null;
            }

            // FindResource searches the container's resources and then its ancestors', and throws
            // if no resource has the key; a resource that is not a DataTemplate yields null.
            return element.FindResource(templateKey) as DataTemplate;
        }
    }
}
