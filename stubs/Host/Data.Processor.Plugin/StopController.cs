// Stand-in for the job engine's stop switch (Data.Processor.Plugin.StopController): set directly, or by the stop file when StopFile is set; DTEPath.CreateStopFile throws the switch and writes the file.
using System;
using System.Globalization;
using System.IO;

namespace Data.Processor.Plugin
{
    public static class StopController
    {
        private static volatile bool needStopJob;

        public static string StopFile { get; set; }

        public static bool NeedStopJob
        {
            get { return needStopJob || (!string.IsNullOrEmpty(StopFile) && File.Exists(StopFile)); }
            set { needStopJob = value; }
        }
    }

    public static class DTEPath
    {
        public static void CreateStopFile()
        {
            StopController.NeedStopJob = true;
            if (!string.IsNullOrEmpty(StopController.StopFile))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(StopController.StopFile)));
                File.WriteAllText(StopController.StopFile, DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture));
            }
        }
    }
}
