namespace LifeBookCreator.Common.Media.MediaObjects
{
    /// <summary>
    /// A folder on disk, shown by its name and opened by its path.
    /// </summary>
    public interface IFolder
    {
        string Name { get; }

        string Path { get; }
    }
}
