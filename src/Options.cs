using System;
using System.Collections.Generic;
using BraleLix.ZENLELIX;

namespace BraleLix
{
    /// <summary>
    /// Settings shared by reference with Library, Discovery, Camera and DataStream. A change to the
    /// buffer counts takes effect at the next acquisition start.
    /// </summary>
    public class Options
    {
        public Options() : this(ZenlelixLogLevel.ZENLELIX_LOGLEVEL_ERROR, 200, false, 5, 5000) { }
        public Options(
            ZenlelixLogLevel logLevel = ZenlelixLogLevel.ZENLELIX_LOGLEVEL_ERROR,
            ulong discoveryTimeoutMillis = 200,
            bool useAdditionalSearchPathsOnly = false,
            uint globalNumBuffers = 5,
            ulong imageWaitTimeoutMillis = 5000)
        {
            LogLevel = logLevel;
            // Millisecond values become TimeSpans here and are truncated back to whole
            // milliseconds at each native call.
            DiscoveryTimeout = TimeSpan.FromMilliseconds(discoveryTimeoutMillis);
            AdditionalSearchPaths = new List<string>();
            UseAdditionSearchPathsOnly = useAdditionalSearchPathsOnly;
            GlobalNumBuffers = globalNumBuffers;
            ImageWaitTimeout = TimeSpan.FromMilliseconds(imageWaitTimeoutMillis);
            NumBuffersPerStream = new Dictionary<string, uint>();
        }

        public ZenlelixLogLevel LogLevel { get; set; }

        public TimeSpan DiscoveryTimeout { get; set; }

        public List<string> AdditionalSearchPaths { get; set; }

        /// <summary>
        /// Every path is followed by ";", for example {"a","b"} gives "a;b;". An empty list gives
        /// "".
        /// </summary>
        public string AdditionalSearchPathsFlattened
        {
            get
            {
                var path = "";
                foreach (var p in AdditionalSearchPaths)
                {
                    path += p;
                    path += ";";
                }
                return path;
            }
        }

        public bool UseAdditionSearchPathsOnly { get; set; }

        /// <summary>
        /// This is private, so the global count can be set only through the constructor.
        /// </summary>
        private uint GlobalNumBuffers { get; set; }

        /// <summary>
        /// Specifies how many buffers are created per stream on <see cref="Camera.StartAcquisition"/>.
        /// If specified per stream, this value overrules the global value.
        /// If a value here is missing the global value is taken into account, see also <see cref="NumBuffersForStream"/>
        /// </summary>
        public Dictionary<string, uint> NumBuffersPerStream { get; set; }

        /// <summary>
        /// Specifies how long we should wait in <see cref="BraleLix.ZENLELIX.zenlelix.GetNextImage"/> for the next image.
        /// </summary>
        public TimeSpan ImageWaitTimeout { get; set; }

        /// <summary>
        /// A per-stream entry wins. Otherwise the global count is used, for example 5 with the
        /// defaults. Passing a null id throws ArgumentNullException.
        /// </summary>
        public uint NumBuffersForStream(string dataStreamId)
        {
            if (NumBuffersPerStream.ContainsKey(dataStreamId))
            {
                return NumBuffersPerStream[dataStreamId];
            }

            return GlobalNumBuffers;
        }
    }
}
