using System;
using System.Runtime.InteropServices;
using BraleLix.ZENLELIX;
using BraleLix.Exceptions;

namespace BraleLix
{
    public class Library
    {
        /// <summary>
        /// The defaults match those of Options(): error log level, 200 ms discovery, 5 buffers,
        /// 5000 ms image wait.
        /// </summary>
        public Library() : this(new Options(ZenlelixLogLevel.ZENLELIX_LOGLEVEL_ERROR, 200, false, 5, 5000)) { }
        public Library(Options options)
        {
            // SetDllDirectory keeps only the last path set, so the SDK bin directory is the one in
            // effect when zenlelix.Init loads its dependencies.
            SetDllDirectory("../");
            SetDllDirectory(getZENLELIXRootDir());
            Options = options;
            Discovery = new Discovery(Options);

            ZenlelixErr status = zenlelix.Init(Options.LogLevel, null, null);
            Helper.ThrowIfErr(status);
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool SetDllDirectory(string lpPathName);

        private static string getZENLELIXRootDir()
        {
            // When the variable is unset, this yields "/../bin".
            return Environment.GetEnvironmentVariable("CS_GENICAM_SDK") + "/../bin";
        }

        public Options Options { get; }

        public Discovery Discovery { get; }
    }
}
