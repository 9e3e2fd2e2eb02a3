/*
 * Finds devices through the native discovery call, using the options' timeout and search paths,
 * and wraps each device in a new Camera. Cameras returns the list from the last discovery and runs
 * one on first use. UpdateCameras always rediscovers and replaces that list with new Camera
 * objects.
 */
using System.Collections.Generic;
using BraleLix.ZENLELIX;
using BraleLix.Exceptions;
using BraleLix.Util;

namespace BraleLix
{
    public class Discovery
    {
        private Options m_options;
        private List<Camera> m_currentCameras;

        public Discovery(Options options)
        {
            m_options = options;
        }

        public List<Camera> Cameras
        {
            get { return m_currentCameras ?? UpdateCameras; }
        }

        public List<Camera> UpdateCameras
        {
            get
            {
                ZenlelixDiscoveryInfo discoveryInfo = new ZenlelixDiscoveryInfo();
                // All search paths go as one string with ';' after each path. For example, ["a",
                // "b"] becomes "a;b;", and an empty list becomes "".
                var status = zenlelix.DiscoverDevices(discoveryInfo, (ulong) m_options.DiscoveryTimeout.TotalMilliseconds, null,
                    m_options.AdditionalSearchPathsFlattened, m_options.UseAdditionSearchPathsOnly);
                Helper.ThrowIfErr(status);
                List<Camera> cameras = new List<Camera>();
                foreach (var dev in discoveryInfo.Devices)
                {
                    string deviceId = Convert.StringFromBytes(dev.DeviceIdentifier);
                    // A device is skipped when its identifier has no text before the first NUL
                    // byte.
                    if (deviceId.Length > 0)
                    {
                        cameras.Add(new Camera(dev, m_options));
                    }
                }

                m_currentCameras = cameras;

                return cameras;
            }
        }
    }
}
