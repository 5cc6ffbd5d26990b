/*
 * Creates a new log4net-backed ILogger on each call, named by the given string or by a type's full
 * name.
 */
using System;

namespace LifeBookCreator.Common.Logging
{
    public static class LogManager
    {
        public static ILogger GetLogger(string name)
        {
            return new Log4NetLogger(name);
        }

        public static ILogger GetLogger(Type type)
        {
            return new Log4NetLogger(type.FullName);
        }
    }
}
