/*
 * Keeps a folder's shown name and its path, both fixed once constructed; MediaService makes one
 * per matching directory.
 */
namespace LifeBookCreator.Common.Media.MediaObjects
{
    /// <summary>
    /// A folder on disk.
    /// </summary>
    public class Folder : IFolder
    {
        public Folder(string name, string path)
        {
            this.Name = name;
            this.Path = path;
        }

        public string Name { get; }

        public string Path { get; }
    }
}
