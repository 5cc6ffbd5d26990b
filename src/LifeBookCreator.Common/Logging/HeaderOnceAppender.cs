/*
 * Writes the log header only when the stream returned by acquiring the locking model's lock is
 * empty, so existing content gets no repeated header.
 */
using log4net.Appender;
using log4net.Core;
using log4net.Layout;

namespace LifeBookCreator.Common.Logging
{
    public class HeaderOnceAppender : RollingFileAppender
    {
        protected override void WriteHeader()
        {
            if (base.LockingModel.AcquireLock().Length == 0)
            {
                base.WriteHeader();
            }
        }
    }
}
