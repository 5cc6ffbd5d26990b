/*
 * Controls the default multimedia playback and capture devices through NAudio's Core Audio API,
 * exposing playback volume as an integer from 0 to 100 and mute flags for speaker and microphone.
 * The constructor binds whichever of the two devices exists. When one is missing, its mute reads
 * false and writes to it are ignored. A cached integer volume is updated both by the Volume
 * setter, which clamps the value and pushes it to the device, and by the device's change
 * notification, so outside changes show up in reads.
 */
using NAudio.CoreAudioApi;

namespace LifeBookCreator.Common.Media.Audio
{
    public class SystemVolume : ISystemVolume
    {
        private const int maxVolume = 100;

        private const int minVolume = 0;

        private const int step = 5;

        private readonly AudioEndpointVolume inputVolume;

        private readonly AudioEndpointVolume outputVolume;

        private readonly object volumeLock = new object();

        private int volume;

        public SystemVolume()
        {
            MMDeviceEnumerator deviceEnumerator = new MMDeviceEnumerator();

            if (deviceEnumerator.HasDefaultAudioEndpoint(DataFlow.Render, Role.Multimedia))
            {
                MMDevice device = deviceEnumerator.GetDefaultAudioEndpoint(DataFlow.Render, Role.Multimedia);

                this.outputVolume = device.AudioEndpointVolume;
                // The device reports a scalar from 0.0 to 1.0, and the cast truncates: 0.456 × 100
                // becomes 45.
                this.volume = (int)(this.outputVolume.MasterVolumeLevelScalar * SystemVolume.maxVolume);

                // Keeps the cached value current when the level is changed elsewhere, for example
                // from the system mixer.
                this.outputVolume.OnVolumeNotification += AudioEndpointVolume_OnVolumeNotification;
            }

            if (deviceEnumerator.HasDefaultAudioEndpoint(DataFlow.Capture, Role.Multimedia))
            {
                MMDevice device = deviceEnumerator.GetDefaultAudioEndpoint(DataFlow.Capture, Role.Multimedia);

                this.inputVolume = device.AudioEndpointVolume;
            }
        }

        public int MaxVolume => SystemVolume.maxVolume;

        public bool MicrophoneMute
        {
            get
            {
                return this.inputVolume != null ? this.inputVolume.Mute : false;
            }

            set
            {
                if (this.inputVolume != null)
                {
                    this.inputVolume.Mute = value;
                }
            }
        }

        public int Volume
        {
            get
            {
                lock (this.volumeLock)
                {
                    return this.volume;
                }
            }
            set
            {
                lock (this.volumeLock)
                {
                    // Without a playback device the request is dropped, and reads keep returning
                    // the field's default of 0.
                    if (this.outputVolume == null)
                    {
                        return;
                    }

                    // Clamps to 0–100. For example, VolumeUp at 98 asks for 103 and stores 100.
                    if (value >= SystemVolume.maxVolume)
                    {
                        this.volume = SystemVolume.maxVolume;
                    }
                    else if (value < SystemVolume.minVolume)
                    {
                        this.volume = SystemVolume.minVolume;
                    }
                    else
                    {
                        this.volume = value;
                    }

                    // Converts the integer back to the device's scale with float division, so 45
                    // becomes 0.45.
                    this.outputVolume.MasterVolumeLevelScalar = (float)this.volume / SystemVolume.maxVolume;
                }
            }
        }

        public bool VolumeMute
        {
            get
            {
                return this.outputVolume != null ? this.outputVolume.Mute : false;
            }

            set
            {
                if (this.outputVolume != null)
                {
                    this.outputVolume.Mute = value;
                }
            }
        }

        public void VolumeDown()
        {
            // Goes through the Volume setter, so the 5-point step is clamped and sent to the
            // device under the lock.
            this.Volume -= SystemVolume.step;
        }

        public void VolumeUp()
        {
            this.Volume += SystemVolume.step;
        }

        private void AudioEndpointVolume_OnVolumeNotification(AudioVolumeNotificationData data)
        {
            // Updates only the cached value, since the device already holds the new level. The
            // same truncation applies as in the constructor.
            this.volume = (int)(data.MasterVolume * SystemVolume.maxVolume);
        }
    }
}
