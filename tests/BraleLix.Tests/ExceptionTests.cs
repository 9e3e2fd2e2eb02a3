/*
 * Checks how error codes become exceptions. ThrowIfErr returns on success and throws by code,
 * whether called through a Camera as IHelperFunctions or through the static Helper. A
 * GenericException message joins the SDK's text for the code with any detail, and falls back to
 * the enum name once the SDK is closed.
 */
using System.Linq;
using BraleLix.Exceptions;
using BraleLix.ZENLELIX;
using Xunit;

namespace BraleLix.Tests
{
    public class ExceptionTests : SimulatedCameraTest
    {
        [Fact]
        public void ThrowIfErr_ReturnsOnSuccessAndThrowsByCode()
        {
            IHelperFunctions camera = StartLibrary().Discovery.Cameras.Single();
            camera.ThrowIfErr(ZenlelixErr.ZenlelixSuccess);
            Helper.ThrowIfErr(ZenlelixErr.ZenlelixSuccess);

            // ThrowsAny, because aborted maps to a subclass named AbortedException.
            var aborted = Assert.ThrowsAny<GenericException>(() => Helper.ThrowIfErr(ZenlelixErr.ZenlelixAborted));
            Assert.Equal("AbortedException", aborted.GetType().Name);
            Assert.Equal(ZenlelixErr.ZenlelixAborted, aborted.ErrorCode);

            var timeout = Assert.Throws<GenericException>(() => camera.ThrowIfErr(ZenlelixErr.ZenlelixTimeout));
            Assert.Equal(ZenlelixErr.ZenlelixTimeout, timeout.ErrorCode);
            // With no detail, the message is the code's text alone.
            Assert.Equal("Timeout", timeout.Message);
        }

        [Fact]
        public void Message_IsTheCodeTextAndTheDetail()
        {
            StartLibrary();

            Assert.Equal("No access: read-only camera", new GenericException(ZenlelixErr.ZenlelixNoAccess, "read-only camera").Message);
        }

        [Fact]
        public void Message_IsTheCodeNameWhenTheSdkHasNoText()
        {
            zenlelix.Close();

            Assert.Equal("ZenlelixBusy", new GenericException(ZenlelixErr.ZenlelixBusy).Message);
        }
    }
}
