namespace LifeBookCreator.Common.Media.Audio
{
    /// <summary>
    /// Turns the volume of the default speaker down or up.
    /// </summary>
    public interface ISystemVolume
    {
        void VolumeDown();

        void VolumeUp();
    }
}
