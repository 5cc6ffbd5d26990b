namespace LifeBookCreator.Common.Media.Audio
{
    /// <summary>
    /// The volume of the default speaker, as a percentage, and the mute states of speaker and microphone.
    /// </summary>
    public interface ISystemVolume
    {
        int MaxVolume { get; }

        bool MicrophoneMute { get; set; }

        int Volume { get; set; }

        bool VolumeMute { get; set; }

        void VolumeDown();

        void VolumeUp();
    }
}
