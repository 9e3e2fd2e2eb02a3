/*
 * Declares the value sets for the ZENLELIX binding: access and device modes, error codes, event
 * and feature kinds, log levels, transfer status, module levels, pixel formats and value
 * representations. Members without an explicit value take consecutive integers from zero in
 * declaration order. Reordering or inserting such a member therefore shifts every later value.
 * Members with explicit values keep them regardless of position.
 */
using System;
using System.Security;
using CppSharp.Runtime;

namespace BraleLix.ZENLELIX
{
    /// <summary>
    /// Unknown is declared first, so it is 0 and is also the default value of any uninitialized
    /// field of this type.
    /// </summary>
    public enum ZenlelixAccessMode
    {
        ZENLELIX_ACCESS_UNKNOWN,
        ZENLELIX_ACCESS_NOT_AVAILABLE,
        ZENLELIX_ACCESS_READ_ONLY,
        ZENLELIX_ACCESS_READ_WRITE,
        ZENLELIX_ACCESS_WRITE_ONLY
    }

    /// <summary>
    /// Only two values are named: single frame is 1 and continuous is -1. Casting any other integer
    /// to this type yields an unnamed value.
    /// </summary>
    public enum ZenlelixAcquisitionMode
    {
        ZENLELIX_ACQUISITION_SINGLE_FRAME = 1,
        ZENLELIX_ACQUISITION_CONTINUOUS = -1
    }

    public enum ZenlelixDeviceAccessMode
    {
        ZENLELIX_DEV_MODE_UNKNOWN,
        ZENLELIX_DEV_MODE_NONE,
        ZENLELIX_DEV_MODE_EXCLUSIVE,
        ZENLELIX_DEV_MODE_READ,
        ZENLELIX_DEV_MODE_CONTROL
    }

    public enum ZenlelixDeviceAccessStatus
    {
        ZENLELIX_DEV_ACCESS_STATUS_UNKNOWN,
        ZENLELIX_DEV_ACCESS_STATUS_READWRITE,
        ZENLELIX_DEV_ACCESS_STATUS_READONLY,
        ZENLELIX_DEV_ACCESS_STATUS_NOACCESS,
        ZENLELIX_DEV_ACCESS_STATUS_BUSY,
        ZENLELIX_DEV_ACCESS_STATUS_OPEN_READWRITE,
        ZENLELIX_DEV_ACCESS_STATUS_OPEN_READ
    }

    public enum ZenlelixDisplayNotation
    {
        ZENLELIX_NOTATION_AUTOMATIC,
        ZENLELIX_NOTATION_FIXED,
        ZENLELIX_NOTATION_SCIENTIFIC
    }

    /// <summary>
    /// Success is 0 and every named failure is negative. The codes run from -100 down to -123
    /// without gaps, then Unknown sits at -200 and CustomErr lies far below both.
    /// </summary>
    public enum ZenlelixErr
    {
        ZenlelixSuccess = 0,
        ZenlelixNotInitialized = -100,
        ZenlelixInvalidState = -101,
        ZenlelixNotOpened = -102,
        ZenlelixNoImageDataAvailable = -103,
        ZenlelixNotFound = -104,
        ZenlelixInvalidParameter = -105,
        ZenlelixNotAvailable = -106,
        ZenlelixFunctionNotAvailable = -107,
        ZenlelixTimeout = -108,
        ZenlelixAborted = -109,
        ZenlelixFileOperationFailure = -110,
        ZenlelixFileOperationFatalError = -111,
        ZenlelixNoAccess = -112,
        ZenlelixWrongBufferSize = -113,
        ZenlelixInvalidBuffer = -114,
        ZenlelixResourceInUse = -115,
        ZenlelixNotImplemented = -116,
        ZenlelixInvalidHandle = -117,
        ZenlelixIOError = -118,
        ZenlelixParsingError = -119,
        ZenlelixInvalidValue = -120,
        ZenlelixResourceExhausted = -121,
        ZenlelixOutOfMemory = -122,
        ZenlelixBusy = -123,
        ZenlelixUnknown = -200,
        ZenlelixCustomErr = -0xF000000
    }

    public enum ZenlelixEventType
    {
        ZENLELIX_EVT_NEWIMAGEDATA,
        ZENLELIX_EVT_ERROR,
        ZENLELIX_EVT_MODULE,
        ZENLELIX_EVT_FEATURE_INVALIDATE,
        ZENLELIX_EVT_FEATURE_CHANGE,
        ZENLELIX_EVT_REMOTE_DEVICE,
        /// <summary>
        /// Custom is pinned at 0x1000, well above the built-in types, which are numbered implicitly
        /// from 0 through 5.
        /// </summary>
        ZENLELIX_EVT_CUSTOM = 0x1000
    }

    public enum ZenlelixFeatureType
    {
        ZENLELIX_UNKNOWN_TYPE,
        ZENLELIX_BOOLEAN_TYPE,
        ZENLELIX_INT_TYPE,
        ZENLELIX_FLOAT_TYPE,
        ZENLELIX_STRING_TYPE,
        ZENLELIX_ENUMERATION_TYPE,
        ZENLELIX_CATEGORY,
        ZENLELIX_COMMAND,
        ZENLELIX_REGISTER,
        ZENLELIX_PORT
    }

    public enum ZenlelixFeatureVisibility
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 of this type matches no member.
        /// </summary>
        ZENLELIX_VISIBILITY_BEGINNER = 0x1,
        ZENLELIX_VISIBILITY_EXPERT = 0x2,
        ZENLELIX_VISIBILITY_GURU = 0x3,
        ZENLELIX_VISIBILITY_DEVELOPER = 0x4,
        ZENLELIX_VISIBILITY_INVISIBLE = 0x5
    }

    /// <summary>
    /// Each level is a distinct single bit, so levels combine with bitwise OR. For example, ERROR |
    /// WARN is 0x3, and NONE, being 0, is the empty set.
    /// </summary>
    [Flags]
    public enum ZenlelixLogLevel
    {
        ZENLELIX_LOGLEVEL_NONE = 0,
        ZENLELIX_LOGLEVEL_ERROR = 0x1,
        ZENLELIX_LOGLEVEL_WARN = 0x2,
        ZENLELIX_LOGLEVEL_INFO = 0x4,
        ZENLELIX_LOGLEVEL_DEBUG = 0x8,
        ZENLELIX_LOGLEVEL_TRACE = 0x10
    }

    public enum ZenlelixMemTransferStatus
    {
        ZenlelixTransferStatusInit,
        ZenlelixTransferStatusInProgress,
        ZenlelixTransferStatusInProgressWaiting,
        ZenlelixTransferStatusFinishSucess,
        ZenlelixTransferStatusFinishError,
        ZenlelixTransferStatusCancelOnError
    }

    /// <summary>
    /// Numbered 0 through 6 in declaration order, with unknown at 0 as the default.
    /// </summary>
    public enum ZenlelixModuleLevel
    {
        ZENLELIX_UNKNOWN_MODULE,
        ZENLELIX_TRANSPORTLAYER_MODULE,
        ZENLELIX_INTERFACE_MODULE,
        ZENLELIX_DEVICE_MODULE,
        ZENLELIX_LOCAL_DEVICE_MODULE,
        ZENLELIX_STREAM_MODULE,
        ZENLELIX_BUFFER_MODULE
    }

    /// <summary>
    /// Unknown is 0, and every other member carries a fixed nonzero code that must stay exactly as
    /// written for integer conversions to round-trip.
    /// </summary>
    public enum ZenlelixPixelFormat
    {
        ZENLELIX_PIX_FORMAT_UNKNOWN = 0,
        ZENLELIX_PIX_FORMAT_MONO8 = 0x1080001,
        ZENLELIX_PIX_FORMAT_MONO10 = 0x1100003,
        ZENLELIX_PIX_FORMAT_MONO10PACKED = 0x10A0046,
        ZENLELIX_PIX_FORMAT_MONO12 = 0x1100005,
        ZENLELIX_PIX_FORMAT_MONO12PACKED = 0x10C0047,
        ZENLELIX_PIX_FORMAT_MONO16 = 0x1100007,
        ZENLELIX_PIX_FORMAT_RGB8 = 0x2180014,
        ZENLELIX_PIX_FORMAT_RGB10PACKED = 0x220001D,
        ZENLELIX_PIX_FORMAT_RGBA8 = 0x2200016,
        ZENLELIX_PIX_FORMAT_BGR8 = 0x2180015,
        ZENLELIX_PIX_FORMAT_RGB16 = 0x2300033
    }

    /// <summary>
    /// UNDEFINED is declared last and so takes the value 7, not 0. The default of this type is
    /// therefore LINEAR.
    /// </summary>
    public enum ZenlelixRepresentation
    {
        ZENLELIX_REPRESENTATION_LINEAR,
        ZENLELIX_REPRESENTATION_LOGARITHMIC,
        ZENLELIX_REPRESENTATION_BOOLEAN,
        ZENLELIX_REPRESENTATION_PURENUMBER,
        ZENLELIX_REPRESENTATION_HEX,
        ZENLELIX_REPRESENTATION_IP,
        ZENLELIX_REPRESENTATION_MAC,
        ZENLELIX_REPRESENTATION_UNDEFINED
    }
}
