namespace LifeBookCreator.Common.Media.MediaObjects
{
    /// <summary>
    /// A picture file.
    /// </summary>
    public class Picture : MediaObject
    {
        public Picture(string path)
            : base(path)
        {
        }
    }
}
