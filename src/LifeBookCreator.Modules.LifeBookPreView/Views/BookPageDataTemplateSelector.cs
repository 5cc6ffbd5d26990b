/*
 * Chooses the data template for each book page from the string in its Template property, looking
 * up a resource with the same key from the container element. Items that are not a LifeBookPage
 * get no template.
 */
using System.Windows;
using System.Windows.Controls;

namespace LifeBookCreator.Modules.LifeBookPreView.Views
{
    internal class BookPageDataTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// FindResource searches the container and its ancestors up to the application resources
        /// and throws if the key is missing, so each listed template must be defined where the
        /// pages are shown.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            LifeBookPage page = item as LifeBookPage;
            if (page == null)
            {
                return null;
            }

            // Every case uses its template name as the resource key, so adding a page layout needs
            // both a new case here and a resource with that key.
            switch (page.Template)
            {
                case "TitlePageDataTemplate":
                    {
                        return element.FindResource("TitlePageDataTemplate") as DataTemplate;
                    }

                case "EmptyPageDataTemplate":
                    {
                        return element.FindResource("EmptyPageDataTemplate") as DataTemplate;
                    }

                case "TextPageDataTemplate":
                    {
                        return element.FindResource("TextPageDataTemplate") as DataTemplate;
                    }

                case "OneImagePageDataTemplate":
                    {
                        return element.FindResource("OneImagePageDataTemplate") as DataTemplate;
                    }

                case "OneVideoPageDataTemplate":
                    {
                        return element.FindResource("OneVideoPageDataTemplate") as DataTemplate;
                    }

                case "TwoImagesPageDataTemplate":
                    {
                        return element.FindResource("TwoImagesPageDataTemplate") as DataTemplate;
                    }

                case "TwoVideosPageDataTemplate":
                    {
                        return element.FindResource("TwoVideosPageDataTemplate") as DataTemplate;
                    }

                case "ThreeImagesPageDataTemplate":
                    {
                        return element.FindResource("ThreeImagesPageDataTemplate") as DataTemplate;
                    }

                case "FourImagesPageDataTemplate":
                    {
                        return element.FindResource("FourImagesPageDataTemplate") as DataTemplate;
                    }

                case "OneVideoWithTitlePageDataTemplate":
                    {
                        return element.FindResource("OneVideoWithTitlePageDataTemplate") as DataTemplate;
                    }

                case "OneImageWithTitlePageDataTemplate":
                    {
                        return element.FindResource("OneImageWithTitlePageDataTemplate") as DataTemplate;
                    }

                case "TwoVideosWithTitlesPageDataTemplate":
                    {
                        return element.FindResource("TwoVideosWithTitlesPageDataTemplate") as DataTemplate;
                    }

                case "TwoImagesWithTitlesPageDataTemplate":
                    {
                        return element.FindResource("TwoImagesWithTitlesPageDataTemplate") as DataTemplate;
                    }

                case "ThreeImagesWithTitlesPageDataTemplate":
                    {
                        return element.FindResource("ThreeImagesWithTitlesPageDataTemplate") as DataTemplate;
                    }

                case "FourImagesWithTitlesPageDataTemplate":
                    {
                        return element.FindResource("FourImagesWithTitlesPageDataTemplate") as DataTemplate;
                    }

                // An unrecognised template name yields no template rather than an error.
                default:
                    {
                        return null;
                    }
            }
        }
    }
}
