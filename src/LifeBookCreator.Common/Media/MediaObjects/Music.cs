namespace LifeBookCreator.Common.Media.MediaObjects
{
    /// <summary>
    /// A music file.
    /// </summary>
    public class Music : MediaObject
    {
        public Music(string path)
            : base(path)
        {
        }
    }
}
