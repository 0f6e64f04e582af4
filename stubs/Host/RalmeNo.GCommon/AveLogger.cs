// Stand-in for the common logger (RalmeNo.GCommon.AveLogger): writes to Console.Error or to the file in LogFile.
using System;
using System.Collections.Concurrent;
using System.IO;

namespace RalmeNo.GCommon
{
    public class AveLogger
    {
        private static readonly ConcurrentDictionary<Type, AveLogger> loggers = new ConcurrentDictionary<Type, AveLogger>();
        private static readonly object writeLock = new object();

        private readonly string name;

        public AveLogger(Type type)
        {
            name = type == null ? "Log" : type.Name;
        }

        public static string LogFile { get; set; }

        public static AveLoggerLevel MinimumLevel { get; set; } = AveLoggerLevel.Info;

        public static AveLogger GetInstance(Type type)
        {
            return loggers.GetOrAdd(type ?? typeof(AveLogger), key => new AveLogger(key));
        }

        public void Debug(string message, params object[] args)
        {
            Write(AveLoggerLevel.Debug, message, args);
        }

        public void Info(string message, params object[] args)
        {
            Write(AveLoggerLevel.Info, message, args);
        }

        public void Warn(string message, params object[] args)
        {
            Write(AveLoggerLevel.Warn, message, args);
        }

        public void Error(string message, params object[] args)
        {
            Write(AveLoggerLevel.Error, message, args);
        }

        private void Write(AveLoggerLevel level, string message, object[] args)
        {
            if (level < MinimumLevel)
            {
                return;
            }
            string text = message ?? string.Empty;
            if (args != null && args.Length > 0)
            {
                try
                {
                    text = string.Format(text, args);
                }
                catch (FormatException)
                {
                    text = text + " " + string.Join(" ", args);
                }
            }
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1,-5} [{2}] {3}", DateTime.Now, level.ToString().ToUpperInvariant(), name, text);
            lock (writeLock)
            {
                if (string.IsNullOrEmpty(LogFile))
                {
                    Console.Error.WriteLine(line);
                }
                else
                {
                    File.AppendAllText(LogFile, line + Environment.NewLine);
                }
            }
        }
    }

    public enum AveLoggerLevel
    {
        Debug = 0,
        Info = 1,
        Warn = 2,
        Error = 3
    }
}
