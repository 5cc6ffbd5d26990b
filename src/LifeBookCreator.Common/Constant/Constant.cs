namespace LifeBookCreator.Common
{
    /// <summary>
    /// Constant names of the program.
    /// </summary>
    public static class Constant
    {
        /// <summary>
        /// The names of the page templates; each names a DataTemplate of the creator and of the preview.
        /// </summary>
        public enum Templates
        {
            TitlePageDataTemplate,
            EmptyPageDataTemplate,
            TextPageDataTemplate,
            OneImagePageDataTemplate,
            OneVideoPageDataTemplate,
            TwoImagesPageDataTemplate,
            TwoVideosPageDataTemplate,
            ThreeImagesPageDataTemplate,
            FourImagesPageDataTemplate,
            OneVideoWithTitlePageDataTemplate,
            OneImageWithTitlePageDataTemplate,
            TwoVideosWithTitlesPageDataTemplate,
            TwoImagesWithTitlesPageDataTemplate,
            ThreeImagesWithTitlesPageDataTemplate,
            FourImagesWithTitlesPageDataTemplate,
        }
    }
}
