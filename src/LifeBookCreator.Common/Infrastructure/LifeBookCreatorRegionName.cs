namespace LifeBookCreator.Infrastructure
{
    /// <summary>
    /// The names of the shell's regions.
    /// </summary>
    public enum LifeBookCreatorRegionName
    {
        /// <summary>
        /// The one region that the screens share and navigate in.
        /// </summary>
        ContentRegion,

        /// <summary>
        /// The region that shows the notification centre.
        /// </summary>
        NotificationRegion,
    }
}
