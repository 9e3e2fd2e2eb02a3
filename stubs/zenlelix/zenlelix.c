/* Stand-in for the native camera SDK "ZENLELIX" and its cameras, which these machines do not have.
 * Written from the library's callers (src/ZENLELIX/ZENLELIXFunctions.cs and the __Internal layouts): it
 * exports the entry points that the bindings name and serves simulated cameras that it reads from
 * producer files, one camera a line: identifier,name,model,vendor,serialNumber,numberOfStreams.
 * Built with cc -shared -fPIC -pthread into libZENLELIX.so next to the programs. */
#define _GNU_SOURCE
#include <dirent.h>
#include <errno.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

enum
{
    ZE_Success = 0, ZE_NotInitialized = -100, ZE_NotFound = -104, ZE_InvalidParameter = -105,
    ZE_NotAvailable = -106, ZE_Timeout = -108, ZE_Aborted = -109, ZE_FileOperationFailure = -110,
    ZE_NoAccess = -112, ZE_WrongBufferSize = -113, ZE_InvalidBuffer = -114, ZE_InvalidHandle = -117,
    ZE_InvalidValue = -120
};

static const struct { int code; const char *text; } errorTexts[] = {
    {0, "Success"}, {-100, "Library not initialized"}, {-101, "Invalid state"}, {-102, "Not opened"},
    {-103, "No image data available"}, {-104, "Not found"}, {-105, "Invalid parameter"},
    {-106, "Not available"}, {-107, "Function not available"}, {-108, "Timeout"}, {-109, "Aborted"},
    {-110, "File operation failure"}, {-111, "File operation fatal error"}, {-112, "No access"},
    {-113, "Wrong buffer size"}, {-114, "Invalid buffer"}, {-115, "Resource in use"},
    {-116, "Not implemented"}, {-117, "Invalid handle"}, {-118, "I/O error"}, {-119, "Parsing error"},
    {-120, "Invalid value"}, {-121, "Resource exhausted"}, {-122, "Out of memory"}, {-123, "Busy"},
    {-200, "Unknown error"}, {-0xF000000, "Custom error"}};

enum { LOG_ERROR = 0x1, LOG_INFO = 0x4 };
enum { DEV_MODE_READ = 3, DEVICE_MODULE = 3, STREAM_MODULE = 5 };
enum { EVT_NEWIMAGEDATA = 0, EVT_FEATURE_CHANGE = 4 };
enum { ACCESS_READ_ONLY = 2, ACCESS_READ_WRITE = 3 };
enum { T_BOOL = 1, T_INT, T_FLOAT, T_STRING, T_ENUM, T_CATEGORY, T_COMMAND, T_REGISTER };
enum { MONO8 = 0x1080001, MONO16 = 0x1100007, RGB8 = 0x2180014 };

/* The C# __Internal layouts, byte for byte. */
typedef struct { uint32_t width, height, linePitch, numChannels; int32_t format; } ImageInfo;
typedef struct
{
    char name[512], displayName[512], type[512], path[512], id[512];
    uint64_t pathSizeInBytes;
} TLProducerInfos;
typedef struct
{
    char identifier[512], name[512], model[512], vendor[512], serialNumber[512];
    char interfaceDescription[512], interfaceID[512], userName[512], version[512];
    int64_t cameraSwPackageIsConsistent;
    TLProducerInfos producer;
    int32_t accessStatus;
    uint64_t timestampFrequency;
} DeviceInfo;
typedef struct { uint32_t numDevices; double progress; uint8_t discoveryRunning; DeviceInfo devices[16]; } DiscoveryInfo;
typedef struct { char identifier[512], displayName[512]; uint32_t index; } DataStreamInfo;
typedef struct { uint64_t sender, frameId, timestamp; uint8_t *data; uint64_t dataSize; ImageInfo imageInfo; } NewBufferEventData;
typedef struct { int32_t type, module; uint64_t sender, timestamp; char name[512]; } EventData;
typedef struct
{
    uint64_t buffersAnnounced, buffersFree, framesDelivered, framesReleased, framesAwaitingRelease, framesStarted;
    uint64_t unused[6];
} AcquisitionStatistics;
typedef struct
{
    uint64_t device, totalBytesToTransfer, bytesTransferred;
    int32_t status, errorCode;
    const char *progressText;
} MemTransferInfo;
typedef struct
{
    int32_t type, visibility, access, displayNotation, representation;
    int8_t displayPrecision;
    int64_t valueInt, incrementInt, minimumInt, maximumInt;
    double valueFlt, incrementFlt, minimumFlt, maximumFlt;
    char valueStr[512];
    uint64_t maximumStringLength;
    int64_t level;
    uint32_t enumCounter;
    int8_t enumIndex;
    char displayName[512], name[512], tooltip[512], valueUnit[512];
    uint64_t featureRegLength;
    int64_t featureRegAddress;
    uint8_t isFeature;
} FeatureParameter;

typedef void (*LogFunc)(int level, const char *message, void *userdata);
typedef void (*InvalidateFunc)(const char *featureName, void *objCB);
typedef void (*TransferFunc)(MemTransferInfo *info, void *userdata);
typedef void (*DiscoveryFunc)(DiscoveryInfo *info);

/* The feature table of every simulated camera; values live in each Device. */
enum { F_ROOT, F_WIDTH, F_HEIGHT, F_PIXELFORMAT, F_PAYLOAD, F_EXPOSURE, F_REVERSEX, F_USERID, F_USERSETLOAD, F_USERDATA, NF };
static const struct
{
    const char *name, *tooltip, *unit;
    int type, access;
    int64_t first, min, max, inc;
    double firstFlt, minFlt, maxFlt;
} featureDefs[NF] = {
    {"Root", "All features", "", T_CATEGORY, ACCESS_READ_ONLY},
    {"Width", "Width of the image in pixels", "", T_INT, ACCESS_READ_WRITE, 64, 8, 4096, 8},
    {"Height", "Height of the image in pixels", "", T_INT, ACCESS_READ_WRITE, 48, 2, 4096, 2},
    {"PixelFormat", "Format of the pixels", "", T_ENUM, ACCESS_READ_WRITE, MONO8},
    {"PayloadSize", "Bytes of one image", "B", T_INT, ACCESS_READ_ONLY},
    {"ExposureTime", "Exposure time", "us", T_FLOAT, ACCESS_READ_WRITE, 0, 0, 0, 0, 1000.0, 10.0, 1000000.0},
    {"ReverseX", "Mirrors the image horizontally", "", T_BOOL, ACCESS_READ_WRITE},
    {"DeviceUserID", "Name given by the user", "", T_STRING, ACCESS_READ_WRITE},
    {"UserSetLoad", "Loads the first values", "", T_COMMAND, ACCESS_READ_WRITE},
    {"UserData", "User bytes in the camera memory", "", T_REGISTER, ACCESS_READ_WRITE}};
static const struct { const char *name; int64_t value; } pixelFormats[] = {{"Mono8", MONO8}, {"Mono16", MONO16}, {"RGB8", RGB8}};
#define NUM_FORMATS 3
#define USERID_MAX 63
#define MEMORY_SIZE 65536
#define USERDATA_ADDRESS 0x1000
#define USERDATA_LENGTH 16

typedef struct
{
    uint64_t handle;
    char identifier[512];
    uint32_t numStreams;
    int mode, acquiring;
    int64_t value[NF];
    double exposure;
    char userId[USERID_MAX + 1];
    uint8_t memory[MEMORY_SIZE];
    struct { int feature; void *obj; InvalidateFunc cb; } callbacks[16];
    struct { char type[512]; uint8_t *data; size_t size; } files[8];
} Device;

typedef struct
{
    uint64_t handle, device, frameId, delivered, released;
    uint32_t index, numBuffers;
    uint64_t bufferSize;
    int64_t remaining;
    struct { uint8_t *data; size_t capacity; int out; } *buffers;
} Stream;

typedef struct
{
    uint64_t handle, owner;
    int type, killed, head, count;
    struct { int feature; uint64_t timestamp; } queue[32];
} Event;

static pthread_mutex_t mtx;
static pthread_cond_t cond = PTHREAD_COND_INITIALIZER;
static pthread_once_t once = PTHREAD_ONCE_INIT;
static int initialized, logFlags;
static LogFunc logFunc;
static void *logUserData;
static uint64_t nextHandle = 1;
static DeviceInfo cameras[16];
static uint32_t cameraStreams[16], numCameras;
static char producers[16][512];
static int numProducers;
static Device devices[16];
static Stream streams[64];
static Event events[64];

static void initMutex(void)
{
    pthread_mutexattr_t attr;
    pthread_mutexattr_init(&attr);
    pthread_mutexattr_settype(&attr, PTHREAD_MUTEX_RECURSIVE);
    pthread_mutex_init(&mtx, &attr);
}

static int leave(int status)
{
    pthread_mutex_unlock(&mtx);
    return status;
}

/* Every entry point starts here: the lock, then no call before Init or after Close. */
#define ENTER() \
    pthread_once(&once, initMutex); \
    pthread_mutex_lock(&mtx); \
    if (!initialized) \
        return leave(ZE_NotInitialized)

static uint64_t now(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return (uint64_t) ts.tv_sec * 1000000000u + ts.tv_nsec;
}

static void deadlineAfter(struct timespec *ts, uint64_t ms)
{
    clock_gettime(CLOCK_REALTIME, ts);
    ts->tv_sec += ms / 1000;
    ts->tv_nsec += (ms % 1000) * 1000000;
    if (ts->tv_nsec >= 1000000000)
    {
        ts->tv_sec++;
        ts->tv_nsec -= 1000000000;
    }
}

static void copyText(char *dst, const char *src, size_t size)
{
    snprintf(dst, size, "%s", src ? src : "");
}

static void logMessage(int level, const char *format, const char *arg)
{
    char message[1024];
    if (!logFunc || !(logFlags & level))
        return;
    snprintf(message, sizeof message, format, arg);
    logFunc(level, message, logUserData);
}

static Device *findDevice(uint64_t h)
{
    for (int i = 0; h && i < 16; i++)
        if (devices[i].handle == h)
            return &devices[i];
    return NULL;
}

static Stream *findStream(uint64_t h)
{
    for (int i = 0; h && i < 64; i++)
        if (streams[i].handle == h)
            return &streams[i];
    return NULL;
}

static Event *findEvent(uint64_t h)
{
    for (int i = 0; h && i < 64; i++)
        if (events[i].handle == h)
            return &events[i];
    return NULL;
}

static void freeStream(Stream *s)
{
    for (uint32_t i = 0; i < s->numBuffers; i++)
        free(s->buffers[i].data);
    free(s->buffers);
    memset(s, 0, sizeof *s);
}

static void freeDevice(Device *d)
{
    for (int i = 0; i < 8; i++)
        free(d->files[i].data);
    memset(d, 0, sizeof *d);
}

int zenlelixInit(int level, LogFunc callback, void *userdata)
{
    pthread_once(&once, initMutex);
    pthread_mutex_lock(&mtx);
    initialized = 1;
    logFlags = level;
    logFunc = callback;
    logUserData = userdata;
    return leave(ZE_Success);
}

int zenlelixClose(void)
{
    ENTER();
    for (int i = 0; i < 16; i++)
        freeDevice(&devices[i]);
    for (int i = 0; i < 64; i++)
        freeStream(&streams[i]);
    memset(events, 0, sizeof events);
    initialized = 0;
    logFunc = NULL;
    pthread_cond_broadcast(&cond);
    return leave(ZE_Success);
}

/* ---- Discovery ---- */

static int isProducerFile(const struct dirent *e)
{
    size_t n = strlen(e->d_name);
    return n > 4 && strcmp(e->d_name + n - 4, ".cti") == 0;
}

static void readProducer(const char *path, const char *fileName)
{
    char line[4096];
    FILE *f = fopen(path, "r");
    if (!f || numProducers == 16)
    {
        if (f)
            fclose(f);
        return;
    }
    copyText(producers[numProducers++], path, 512);
    while (numCameras < 16 && fgets(line, sizeof line, f))
    {
        char *rest = line, *field[6] = {0};
        line[strcspn(line, "\r\n")] = 0;
        if (!*line)
            continue;
        for (int i = 0; i < 6 && rest; i++)
            field[i] = strsep(&rest, ",");
        DeviceInfo *info = &cameras[numCameras];
        memset(info, 0, sizeof *info);
        copyText(info->identifier, field[0], 512);
        copyText(info->name, field[1], 512);
        copyText(info->model, field[2], 512);
        copyText(info->vendor, field[3], 512);
        copyText(info->serialNumber, field[4], 512);
        copyText(info->producer.name, fileName, 512);
        copyText(info->producer.path, path, 512);
        info->producer.pathSizeInBytes = strlen(path) + 1;
        info->accessStatus = 1;
        cameraStreams[numCameras++] = field[5] ? (uint32_t) atoi(field[5]) : 1;
    }
    fclose(f);
}

static void searchFolders(const char *list, const char *separators)
{
    char *copy = strdup(list ? list : ""), *rest = copy, *folder, path[4096];
    while ((folder = strsep(&rest, separators)))
    {
        struct dirent **names;
        int n = *folder ? scandir(folder, &names, isProducerFile, alphasort) : -1;
        for (int i = 0; i < n; i++)
        {
            snprintf(path, sizeof path, "%s/%s", folder, names[i]->d_name);
            readProducer(path, names[i]->d_name);
            free(names[i]);
        }
        if (n >= 0)
            free(names);
    }
    free(copy);
}

int zenlelixDiscoverDevices(DiscoveryInfo *info, uint64_t timeout, DiscoveryFunc callback,
    const char *additionalSearchPaths, int overrideSearchPath)
{
    (void) timeout;
    ENTER();
    numCameras = 0;
    numProducers = 0;
    searchFolders(additionalSearchPaths, ";");
    if (!overrideSearchPath)
        searchFolders(getenv("GENICAM_GENTL64_PATH"), ":");
    memset(info, 0, sizeof *info);
    info->numDevices = numCameras;
    info->progress = 1.0;
    memcpy(info->devices, cameras, numCameras * sizeof(DeviceInfo));
    if (callback)
        callback(info);
    return leave(ZE_Success);
}

int zenlelixGetDeviceInfo(uint32_t index, DeviceInfo *info)
{
    ENTER();
    if (index >= numCameras)
        return leave(ZE_InvalidParameter);
    *info = cameras[index];
    return leave(ZE_Success);
}

int zenlelixGetNumberOfTLProducers(int *count)
{
    ENTER();
    *count = numProducers;
    return leave(ZE_Success);
}

int zenlelixGetTLProducerPathByIndex(char *path, uint64_t size, uint32_t index)
{
    ENTER();
    if (index >= (uint32_t) numProducers)
        return leave(ZE_InvalidParameter);
    if (size < strlen(producers[index]) + 1)
        return leave(ZE_WrongBufferSize);
    strcpy(path, producers[index]);
    return leave(ZE_Success);
}

int zenlelixGetTLProducerInfobyFilePath(TLProducerInfos *info, const char *path)
{
    ENTER();
    for (uint32_t i = 0; i < numCameras; i++)
        if (path && strcmp(cameras[i].producer.path, path) == 0)
        {
            *info = cameras[i].producer;
            return leave(ZE_Success);
        }
    return leave(ZE_NotFound);
}

/* ---- Devices ---- */

int zenlelixOpenDevice(const char *identifier, uint64_t *handle, uint64_t timeout, int mode)
{
    (void) timeout;
    ENTER();
    for (uint32_t i = 0; identifier && *identifier && i < numCameras; i++)
    {
        if (strcmp(cameras[i].identifier, identifier) != 0)
            continue;
        for (int k = 0; k < 16; k++)
        {
            Device *d = &devices[k];
            if (d->handle)
                continue;
            memset(d, 0, sizeof *d);
            d->handle = nextHandle++;
            copyText(d->identifier, identifier, 512);
            d->numStreams = cameraStreams[i];
            d->mode = mode;
            for (int f = 0; f < NF; f++)
                d->value[f] = featureDefs[f].first;
            d->exposure = featureDefs[F_EXPOSURE].firstFlt;
            *handle = d->handle;
            logMessage(LOG_INFO, "Camera %s opened", identifier);
            return leave(ZE_Success);
        }
    }
    logMessage(LOG_ERROR, "Camera %s could not be opened", identifier);
    return leave(ZE_NotFound);
}

int zenlelixCloseDevice(uint64_t device)
{
    ENTER();
    Device *d = findDevice(device);
    if (!d)
        return leave(ZE_InvalidHandle);
    logMessage(LOG_INFO, "Camera %s closed", d->identifier);
    freeDevice(d);
    pthread_cond_broadcast(&cond);
    return leave(ZE_Success);
}

int zenlelixGetNumberOfDataStreams(uint64_t device, uint32_t *count)
{
    ENTER();
    Device *d = findDevice(device);
    if (!d)
        return leave(ZE_InvalidHandle);
    *count = d->numStreams;
    return leave(ZE_Success);
}

int zenlelixGetDataStreamInfo(uint64_t device, uint32_t index, DataStreamInfo *info)
{
    ENTER();
    Device *d = findDevice(device);
    if (!d)
        return leave(ZE_InvalidHandle);
    if (index >= d->numStreams)
        return leave(ZE_InvalidParameter);
    memset(info, 0, sizeof *info);
    snprintf(info->identifier, 512, "%.480s_Stream%u", d->identifier, index);
    snprintf(info->displayName, 512, "Stream %u", index);
    info->index = index;
    return leave(ZE_Success);
}

int zenlelixCreateDataStream(uint64_t device, uint32_t index, uint64_t *stream, uint32_t numBuffers, uint64_t bufferSize)
{
    ENTER();
    Device *d = findDevice(device);
    if (!d)
        return leave(ZE_InvalidHandle);
    if (index >= d->numStreams || numBuffers == 0)
        return leave(ZE_InvalidParameter);
    for (int i = 0; i < 64; i++)
    {
        Stream *s = &streams[i];
        if (s->handle)
            continue;
        s->handle = nextHandle++;
        s->device = device;
        s->index = index;
        s->numBuffers = numBuffers;
        s->bufferSize = bufferSize;
        s->buffers = calloc(numBuffers, sizeof *s->buffers);
        *stream = s->handle;
        return leave(ZE_Success);
    }
    return leave(ZE_InvalidParameter);
}

int zenlelixCloseDataStream(uint64_t stream)
{
    ENTER();
    Stream *s = findStream(stream);
    if (!s)
        return leave(ZE_InvalidHandle);
    freeStream(s);
    pthread_cond_broadcast(&cond);
    return leave(ZE_Success);
}

/* ---- Acquisition ---- */

int zenlelixStartAcquisition(uint64_t device, int mode)
{
    ENTER();
    Device *d = findDevice(device);
    if (!d)
        return leave(ZE_InvalidHandle);
    if (d->mode == DEV_MODE_READ)
        return leave(ZE_NoAccess);
    d->acquiring = 1;
    for (int i = 0; i < 64; i++)
        if (streams[i].handle && streams[i].device == device)
        {
            streams[i].remaining = mode > 0 ? mode : -1;
            streams[i].frameId = 0;
        }
    logMessage(LOG_INFO, "Acquisition of camera %s started", d->identifier);
    pthread_cond_broadcast(&cond);
    return leave(ZE_Success);
}

int zenlelixStopAcquisition(uint64_t device)
{
    ENTER();
    Device *d = findDevice(device);
    if (!d)
        return leave(ZE_InvalidHandle);
    d->acquiring = 0;
    logMessage(LOG_INFO, "Acquisition of camera %s stopped", d->identifier);
    return leave(ZE_Success);
}

static int bitsPerPixel(int64_t format)
{
    return (int) ((format >> 16) & 0xff);
}

/* Puts the stream's next frame into a free buffer; 0 when no frame may be made now. */
static int makeFrame(Stream *s, NewBufferEventData *record)
{
    Device *d = findDevice(s->device);
    if (!d || !d->acquiring || s->remaining == 0)
        return 0;
    for (uint32_t i = 0; i < s->numBuffers; i++)
    {
        if (s->buffers[i].out)
            continue;
        uint32_t width = (uint32_t) d->value[F_WIDTH], height = (uint32_t) d->value[F_HEIGHT];
        int bytesPerPixel = bitsPerPixel(d->value[F_PIXELFORMAT]) / 8;
        size_t size = (size_t) width * height * bytesPerPixel;
        if (s->buffers[i].capacity < size)
        {
            s->buffers[i].data = realloc(s->buffers[i].data, size);
            s->buffers[i].capacity = size;
        }
        s->buffers[i].out = 1;
        s->frameId++;
        s->delivered++;
        if (s->remaining > 0)
            s->remaining--;
        for (size_t b = 0; b < size; b++)
        {
            size_t pixel = b / bytesPerPixel;
            s->buffers[i].data[b] = (uint8_t) (s->frameId + pixel % width + pixel / width);
        }
        memset(record, 0, sizeof *record);
        record->sender = s->handle;
        record->frameId = s->frameId;
        record->timestamp = now();
        record->data = s->buffers[i].data;
        record->dataSize = size;
        record->imageInfo = (ImageInfo) {width, height, width * bytesPerPixel, bytesPerPixel == 3 ? 3 : 1,
            (int32_t) d->value[F_PIXELFORMAT]};
        return 1;
    }
    return 0;
}

int zenlelixGetNextImage(uint64_t event, NewBufferEventData *record, uint64_t timeout)
{
    struct timespec deadline;
    ENTER();
    deadlineAfter(&deadline, timeout);
    for (;;)
    {
        Event *e = findEvent(event);
        if (!e)
            return leave(ZE_InvalidHandle);
        if (e->killed)
            return leave(ZE_Aborted);
        Stream *s = findStream(e->owner);
        if (!s)
            return leave(ZE_InvalidHandle);
        if (makeFrame(s, record))
            return leave(ZE_Success);
        if (pthread_cond_timedwait(&cond, &mtx, &deadline) == ETIMEDOUT)
            return leave(ZE_Timeout);
        if (!initialized)
            return leave(ZE_NotInitialized);
    }
}

int zenlelixReleaseImage(uint64_t stream, NewBufferEventData *record)
{
    ENTER();
    Stream *s = findStream(stream);
    if (!s)
        return leave(ZE_InvalidHandle);
    for (uint32_t i = 0; record && i < s->numBuffers; i++)
        if (s->buffers[i].out && s->buffers[i].data == record->data)
        {
            s->buffers[i].out = 0;
            s->released++;
            pthread_cond_broadcast(&cond);
            return leave(ZE_Success);
        }
    return leave(ZE_InvalidBuffer);
}

int zenlelixGetAcquisitionStatistics(uint64_t stream, AcquisitionStatistics *stats)
{
    ENTER();
    Stream *s = findStream(stream);
    if (!s)
        return leave(ZE_InvalidHandle);
    uint64_t out = 0;
    for (uint32_t i = 0; i < s->numBuffers; i++)
        out += s->buffers[i].out;
    memset(stats, 0, sizeof *stats);
    stats->buffersAnnounced = s->numBuffers;
    stats->buffersFree = s->numBuffers - out;
    stats->framesDelivered = s->delivered;
    stats->framesReleased = s->released;
    stats->framesAwaitingRelease = out;
    stats->framesStarted = s->delivered;
    return leave(ZE_Success);
}

/* ---- Events ---- */

int zenlelixRegisterEvent(uint64_t module, int type, uint64_t *event, int level)
{
    ENTER();
    if (level == STREAM_MODULE ? !findStream(module) : !findDevice(module))
        return leave(ZE_InvalidHandle);
    for (int i = 0; i < 64; i++)
    {
        Event *e = &events[i];
        if (e->handle)
            continue;
        memset(e, 0, sizeof *e);
        e->handle = nextHandle++;
        e->owner = module;
        e->type = type;
        *event = e->handle;
        return leave(ZE_Success);
    }
    return leave(ZE_InvalidParameter);
}

int zenlelixWaitForEvent(uint64_t event, uint64_t timeout, EventData **out)
{
    struct timespec deadline;
    ENTER();
    deadlineAfter(&deadline, timeout);
    for (;;)
    {
        Event *e = findEvent(event);
        if (!e)
            return leave(ZE_InvalidHandle);
        if (e->killed)
            return leave(ZE_Aborted);
        if (e->count > 0)
        {
            int f = e->queue[e->head].feature;
            if (*out)
            {
                memset(*out, 0, sizeof **out);
                (*out)->type = EVT_FEATURE_CHANGE;
                (*out)->module = DEVICE_MODULE;
                (*out)->sender = e->owner;
                (*out)->timestamp = e->queue[e->head].timestamp;
                copyText((*out)->name, featureDefs[f].name, 512);
            }
            e->head = (e->head + 1) % 32;
            e->count--;
            return leave(ZE_Success);
        }
        if (pthread_cond_timedwait(&cond, &mtx, &deadline) == ETIMEDOUT)
            return leave(ZE_Timeout);
        if (!initialized)
            return leave(ZE_NotInitialized);
    }
}

int zenlelixEventKill(uint64_t event)
{
    ENTER();
    Event *e = findEvent(event);
    if (!e)
        return leave(ZE_InvalidHandle);
    e->killed = 1;
    pthread_cond_broadcast(&cond);
    return leave(ZE_Success);
}

int zenlelixUnregisterEvent(uint64_t event)
{
    ENTER();
    Event *e = findEvent(event);
    if (!e)
        return leave(ZE_InvalidHandle);
    memset(e, 0, sizeof *e);
    pthread_cond_broadcast(&cond);
    return leave(ZE_Success);
}

/* ---- Library information ---- */

int zenlelixGetErrorDescription(int code, char *buffer, uint64_t size)
{
    ENTER();
    for (size_t i = 0; i < sizeof errorTexts / sizeof errorTexts[0]; i++)
        if (errorTexts[i].code == code)
        {
            if (size < strlen(errorTexts[i].text) + 1)
                return leave(ZE_WrongBufferSize);
            strcpy(buffer, errorTexts[i].text);
            return leave(ZE_Success);
        }
    return leave(ZE_InvalidParameter);
}

uint8_t zenlelixBitsPerPixelFromFormat(int format)
{
    return (uint8_t) bitsPerPixel(format);
}

int zenlelixGetLibraryVersion(uint32_t *major, uint32_t *minor, uint32_t *patch, uint32_t *revision, uint32_t *build)
{
    ENTER();
    *major = 1;
    *minor = 0;
    *patch = 0;
    *revision = 0;
    *build = 1;
    return leave(ZE_Success);
}

/* ---- Features ---- */

static int64_t payloadSize(Device *d)
{
    return d->value[F_WIDTH] * d->value[F_HEIGHT] * bitsPerPixel(d->value[F_PIXELFORMAT]) / 8;
}

/* Finds the open camera and the named feature of the given type (0: any), or the status that
 * refuses the call; write asks for a read-write feature on a camera not opened for reading only. */
static int findFeature(uint64_t device, const char *name, int module, int type, int write, Device **d, int *f)
{
    *d = findDevice(device);
    if (!*d)
        return ZE_InvalidHandle;
    if (module != DEVICE_MODULE)
        return ZE_NotAvailable;
    for (*f = 0; *f < NF; (*f)++)
    {
        if (!name || strcmp(featureDefs[*f].name, name) != 0)
            continue;
        if (type && featureDefs[*f].type != type)
            return ZE_InvalidParameter;
        if (write && ((*d)->mode == DEV_MODE_READ || featureDefs[*f].access != ACCESS_READ_WRITE))
            return ZE_NoAccess;
        return ZE_Success;
    }
    return ZE_NotFound;
}

#define FEATURE(type, write) \
    Device *d; \
    int f, status; \
    ENTER(); \
    if ((status = findFeature(device, name, module, type, write, &d, &f)) != ZE_Success) \
        return leave(status)

/* A feature's value changed: its invalidate callbacks run and its camera's change events queue. */
static void changed(Device *d, int f)
{
    for (int i = 0; i < 64; i++)
    {
        Event *e = &events[i];
        if (e->handle && e->owner == d->handle && e->type == EVT_FEATURE_CHANGE && e->count < 32)
        {
            e->queue[(e->head + e->count) % 32].feature = f;
            e->queue[(e->head + e->count++) % 32].timestamp = now();
        }
    }
    pthread_cond_broadcast(&cond);
    for (int i = 0; i < 16; i++)
        if (d->callbacks[i].cb && d->callbacks[i].feature == f)
            d->callbacks[i].cb(featureDefs[f].name, d->callbacks[i].obj);
    if (f == F_WIDTH || f == F_HEIGHT || f == F_PIXELFORMAT)
        changed(d, F_PAYLOAD);
}

static void fillEntry(FeatureParameter *p, int entry)
{
    p->type = T_ENUM;
    p->valueInt = pixelFormats[entry].value;
    copyText(p->valueStr, pixelFormats[entry].name, 512);
    p->enumIndex = (int8_t) entry;
    p->enumCounter = NUM_FORMATS;
}

static void fillParameter(Device *d, int f, FeatureParameter *p)
{
    memset(p, 0, sizeof *p);
    p->type = featureDefs[f].type;
    p->visibility = 1;
    p->access = featureDefs[f].access;
    p->valueInt = f == F_PAYLOAD ? payloadSize(d) : d->value[f];
    p->incrementInt = featureDefs[f].inc;
    p->minimumInt = featureDefs[f].min;
    p->maximumInt = featureDefs[f].max;
    p->valueFlt = f == F_EXPOSURE ? d->exposure : 0;
    p->minimumFlt = featureDefs[f].minFlt;
    p->maximumFlt = featureDefs[f].maxFlt;
    if (f == F_USERID)
    {
        copyText(p->valueStr, d->userId, 512);
        p->maximumStringLength = USERID_MAX;
    }
    for (int k = 0; f == F_PIXELFORMAT && k < NUM_FORMATS; k++)
        if (pixelFormats[k].value == d->value[f])
            fillEntry(p, k);
    copyText(p->displayName, featureDefs[f].name, 512);
    copyText(p->name, featureDefs[f].name, 512);
    copyText(p->tooltip, featureDefs[f].tooltip, 512);
    copyText(p->valueUnit, featureDefs[f].unit, 512);
    if (f == F_USERDATA)
    {
        p->featureRegAddress = USERDATA_ADDRESS;
        p->featureRegLength = USERDATA_LENGTH;
    }
    p->isFeature = 1;
}

int zenlelixGetFeatureBool(uint64_t device, const char *name, uint8_t *value, int module)
{
    FEATURE(T_BOOL, 0);
    *value = d->value[f] != 0;
    return leave(ZE_Success);
}

int zenlelixSetFeatureBool(uint64_t device, const char *name, int value, int module)
{
    FEATURE(T_BOOL, 1);
    d->value[f] = value != 0;
    changed(d, f);
    return leave(ZE_Success);
}

int zenlelixGetFeatureInt(uint64_t device, const char *name, int64_t *value, int module)
{
    FEATURE(T_INT, 0);
    *value = f == F_PAYLOAD ? payloadSize(d) : d->value[f];
    return leave(ZE_Success);
}

int zenlelixSetFeatureInt(uint64_t device, const char *name, int64_t value, int module)
{
    FEATURE(T_INT, 1);
    if (value < featureDefs[f].min || value > featureDefs[f].max || (value - featureDefs[f].min) % featureDefs[f].inc)
        return leave(ZE_InvalidValue);
    d->value[f] = value;
    changed(d, f);
    return leave(ZE_Success);
}

int zenlelixGetFeatureFloat(uint64_t device, const char *name, double *value, int module)
{
    FEATURE(T_FLOAT, 0);
    *value = d->exposure;
    return leave(ZE_Success);
}

int zenlelixSetFeatureFloat(uint64_t device, const char *name, double value, int module)
{
    FEATURE(T_FLOAT, 1);
    if (!(value >= featureDefs[f].minFlt && value <= featureDefs[f].maxFlt))
        return leave(ZE_InvalidValue);
    d->exposure = value;
    changed(d, f);
    return leave(ZE_Success);
}

int zenlelixGetFeatureString(uint64_t device, const char *name, char *value, uint64_t *size, int module)
{
    FEATURE(T_STRING, 0);
    uint64_t needed = strlen(d->userId) + 1;
    if (*size < needed)
    {
        *size = needed;
        return leave(ZE_WrongBufferSize);
    }
    memcpy(value, d->userId, needed);
    *size = needed;
    return leave(ZE_Success);
}

int zenlelixSetFeatureString(uint64_t device, const char *name, const char *value, int module)
{
    FEATURE(T_STRING, 1);
    if (!value || strlen(value) > USERID_MAX)
        return leave(ZE_InvalidValue);
    strcpy(d->userId, value);
    changed(d, f);
    return leave(ZE_Success);
}

/* UserSetLoad, the one command: every read-write feature back to its first value. */
int zenlelixExecuteCommand(uint64_t device, const char *name, int module)
{
    FEATURE(T_COMMAND, 1);
    d->exposure = featureDefs[F_EXPOSURE].firstFlt;
    d->userId[0] = 0;
    memset(d->memory + USERDATA_ADDRESS, 0, USERDATA_LENGTH);
    for (int k = 0; k < NF; k++)
        if (featureDefs[k].access == ACCESS_READ_WRITE && featureDefs[k].type != T_COMMAND)
        {
            d->value[k] = featureDefs[k].first;
            changed(d, k);
        }
    return leave(ZE_Success);
}

int zenlelixIsCommandActive(uint64_t device, const char *name, uint8_t *active, int module)
{
    FEATURE(T_COMMAND, 0);
    *active = 0;
    return leave(ZE_Success);
}

int zenlelixGetFeatureReg(uint64_t device, const char *name, char *buffer, uint64_t *length, int module)
{
    FEATURE(T_REGISTER, 0);
    if (*length > USERDATA_LENGTH)
        *length = USERDATA_LENGTH;
    memcpy(buffer, d->memory + USERDATA_ADDRESS, *length);
    return leave(ZE_Success);
}

int zenlelixSetFeatureReg(uint64_t device, const char *name, const char *buffer, uint64_t length, int module)
{
    FEATURE(T_REGISTER, 1);
    memcpy(d->memory + USERDATA_ADDRESS, buffer, buffer ? strnlen(buffer, length < USERDATA_LENGTH ? length : USERDATA_LENGTH) : 0);
    changed(d, f);
    return leave(ZE_Success);
}

int zenlelixGetFeatureEnum(uint64_t device, const char *name, FeatureParameter *parameter, int module)
{
    FEATURE(T_ENUM, 0);
    fillParameter(d, f, parameter);
    return leave(ZE_Success);
}

int zenlelixSetFeatureEnum(uint64_t device, const char *name, const char *value, int module)
{
    FEATURE(T_ENUM, 1);
    for (int k = 0; value && k < NUM_FORMATS; k++)
        if (strcmp(pixelFormats[k].name, value) == 0)
        {
            d->value[f] = pixelFormats[k].value;
            changed(d, f);
            return leave(ZE_Success);
        }
    return leave(ZE_InvalidValue);
}

int zenlelixGetFeatureEnumEntryByIndex(uint64_t device, const char *name, int index, FeatureParameter *parameter, int module)
{
    FEATURE(T_ENUM, 0);
    if (index < 0 || index >= NUM_FORMATS)
        return leave(ZE_InvalidParameter);
    memset(parameter, 0, sizeof *parameter);
    fillEntry(parameter, index);
    return leave(ZE_Success);
}

int zenlelixGetFeatureEnumEntryByName(uint64_t device, const char *name, const char *entry, FeatureParameter *parameter, int module)
{
    FEATURE(T_ENUM, 0);
    for (int k = 0; entry && k < NUM_FORMATS; k++)
        if (strcmp(pixelFormats[k].name, entry) == 0)
        {
            memset(parameter, 0, sizeof *parameter);
            fillEntry(parameter, k);
            return leave(ZE_Success);
        }
    return leave(ZE_NotFound);
}

int zenlelixGetFeatureParameter(uint64_t device, const char *name, FeatureParameter *parameter, int module)
{
    FEATURE(0, 0);
    fillParameter(d, f, parameter);
    return leave(ZE_Success);
}

/* The children of Root are all the other features, in the order of the table. */
int zenlelixIterateFeatureTree(uint64_t device, const char *name, uint32_t index, char *nameOut, uint64_t size, int *type, int module)
{
    FEATURE(T_CATEGORY, 0);
    if (index >= NF - 1)
        return leave(ZE_NotFound);
    if (size < strlen(featureDefs[index + 1].name) + 1)
        return leave(ZE_WrongBufferSize);
    strcpy(nameOut, featureDefs[index + 1].name);
    *type = featureDefs[index + 1].type;
    return leave(ZE_Success);
}

int zenlelixRegisterInvalidateCB(uint64_t device, const char *name, void *obj, InvalidateFunc callback, int module)
{
    FEATURE(0, 0);
    for (int i = 0; i < 16; i++)
        if (!d->callbacks[i].cb)
        {
            d->callbacks[i].feature = f;
            d->callbacks[i].obj = obj;
            d->callbacks[i].cb = callback;
            return leave(ZE_Success);
        }
    return leave(ZE_InvalidParameter);
}

int zenlelixUnRegisterInvalidateCB(uint64_t device, const char *name, int module)
{
    FEATURE(0, 0);
    for (int i = 0; i < 16; i++)
        if (d->callbacks[i].feature == f)
            d->callbacks[i].cb = NULL;
    return leave(ZE_Success);
}

/* ---- File transfer and memory ---- */

int zenlelixGetUpdateFileType(uint64_t device, const char *fileName, char *type, uint64_t size)
{
    ENTER();
    if (!findDevice(device))
        return leave(ZE_InvalidHandle);
    if (!fileName || access(fileName, R_OK) != 0)
        return leave(ZE_NotFound);
    const char *dot = strrchr(fileName, '.'), *slash = strrchr(fileName, '/');
    const char *extension = dot && (!slash || dot > slash) ? dot + 1 : "bin";
    if (size < strlen(extension) + 1)
        return leave(ZE_WrongBufferSize);
    strcpy(type, extension);
    return leave(ZE_Success);
}

/* Moves size bytes in parts of 1 KiB (into out, when given), telling the listener of each part
 * and of the end. */
static int transfer(uint64_t device, const uint8_t *data, uint64_t size, FILE *out, TransferFunc listener, void *userdata)
{
    char text[128];
    uint64_t done = 0;
    int status = ZE_Success;
    MemTransferInfo info = {device, size, 0, 1, ZE_Success, text};
    while (done < size && status == ZE_Success)
    {
        uint64_t part = size - done < 1024 ? size - done : 1024;
        if (out && fwrite(data + done, 1, part, out) != part)
            status = ZE_FileOperationFailure;
        done += part;
        snprintf(text, sizeof text, "%llu of %llu bytes", (unsigned long long) done, (unsigned long long) size);
        info.bytesTransferred = done;
        if (listener && status == ZE_Success)
            listener(&info, userdata);
    }
    info.status = status == ZE_Success ? 3 : 4;
    info.errorCode = status;
    snprintf(text, sizeof text, status == ZE_Success ? "Transfer finished" : "Transfer failed");
    if (listener)
        listener(&info, userdata);
    return status;
}

int zenlelixFileDownloadToDevice(uint64_t device, const char *fileName, const char *fileType, uint64_t timeout,
    TransferFunc listener, void *userdata)
{
    (void) timeout;
    ENTER();
    Device *d = findDevice(device);
    if (!d)
        return leave(ZE_InvalidHandle);
    if (d->mode == DEV_MODE_READ)
        return leave(ZE_NoAccess);
    FILE *in = fileName ? fopen(fileName, "rb") : NULL;
    if (!in)
        return leave(ZE_FileOperationFailure);
    int slot = -1;
    for (int i = 0; i < 8; i++)
        if (d->files[i].data && fileType && strcmp(d->files[i].type, fileType) == 0)
            slot = i;
    for (int i = 0; slot < 0 && i < 8; i++)
        if (!d->files[i].data)
            slot = i;
    if (slot < 0)
    {
        fclose(in);
        return leave(ZE_InvalidParameter);
    }
    fseek(in, 0, SEEK_END);
    long size = ftell(in);
    rewind(in);
    free(d->files[slot].data);
    d->files[slot].data = malloc(size + 1);
    d->files[slot].size = fread(d->files[slot].data, 1, size, in);
    copyText(d->files[slot].type, fileType, 512);
    fclose(in);
    return leave(transfer(device, d->files[slot].data, d->files[slot].size, NULL, listener, userdata));
}

int zenlelixFileUploadFromDevice(uint64_t device, const char *fileName, const char *fileType, uint64_t timeout,
    TransferFunc listener, void *userdata)
{
    (void) timeout;
    ENTER();
    Device *d = findDevice(device);
    if (!d)
        return leave(ZE_InvalidHandle);
    for (int i = 0; i < 8; i++)
    {
        if (!d->files[i].data || !fileType || strcmp(d->files[i].type, fileType) != 0)
            continue;
        FILE *out = fileName ? fopen(fileName, "wb") : NULL;
        if (!out)
            return leave(ZE_FileOperationFailure);
        int status = transfer(device, d->files[i].data, d->files[i].size, out, listener, userdata);
        fclose(out);
        return leave(status);
    }
    return leave(ZE_NotFound);
}

int zenlelixReadMemory(uint64_t device, uint64_t address, char *buffer, uint64_t size)
{
    ENTER();
    Device *d = findDevice(device);
    if (!d)
        return leave(ZE_InvalidHandle);
    if (address > MEMORY_SIZE || size > MEMORY_SIZE - address)
        return leave(ZE_InvalidParameter);
    memcpy(buffer, d->memory + address, size);
    return leave(ZE_Success);
}

int zenlelixWriteMemory(uint64_t device, uint64_t address, const char *buffer, uint64_t size)
{
    ENTER();
    Device *d = findDevice(device);
    if (!d)
        return leave(ZE_InvalidHandle);
    if (d->mode == DEV_MODE_READ)
        return leave(ZE_NoAccess);
    if (address > MEMORY_SIZE || size > MEMORY_SIZE - address)
        return leave(ZE_InvalidParameter);
    memcpy(d->memory + address, buffer, buffer ? strnlen(buffer, size) : 0);
    return leave(ZE_Success);
}
