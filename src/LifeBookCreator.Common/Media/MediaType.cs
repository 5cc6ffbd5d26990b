namespace LifeBookCreator.Common.Media
{
    /// <summary>
    /// The kinds of media.
    /// </summary>
    public enum MediaType
    {
        Radio,
        Music,
        Picture,
        Video,
    }
}
