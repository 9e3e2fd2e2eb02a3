/*
 * Holds one image delivered by GetNextImage until ReleaseData returns it to the native side
 * through ReleaseImage, addressed by the image's Sender.
 */
using System;
using BraleLix.ZENLELIX;

namespace BraleLix
{
    public class NewBufferEventData : EventData, IDisposable
    {
        public NewBufferEventData(ZenlelixNewBufferEventData zenlelixNewBufferEventData) : base(ZenlelixEventType.ZENLELIX_EVT_NEWIMAGEDATA)
        {
            Data = zenlelixNewBufferEventData;
        }

        public ZenlelixNewBufferEventData Data { get; internal set; }

        public void Dispose()
        {
            try
            {
                ReleaseData();
            }
            catch (Exceptions.GenericException e)
            {
                // Dispose logs a failed release instead of throwing.
                Console.WriteLine("Error releasing image: " + e.Message);
            }
        }

        public void ReleaseData()
        {
            if (Data != null)
            {
                var status = zenlelix.ReleaseImage(Data.Sender, Data);

                // Data is cleared before the status is checked, so a later release or Dispose does
                // nothing, even after a failed release.
                Data = null;

                Exceptions.Helper.ThrowIfErr(status);
            }
        }
    }
}
