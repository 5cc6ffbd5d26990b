namespace LifeBookCreator.Common.Media.MediaObjects
{
    /// <summary>
    /// A video file.
    /// </summary>
    public class Video : MediaObject
    {
        public Video(string path)
            : base(path)
        {
        }
    }
}
