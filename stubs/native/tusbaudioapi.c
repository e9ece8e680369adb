/*
 * Stand-in for tusbaudioapi.dll, the API of the USB audio driver that 007's ThesyconSDKWrapper
 * calls; the driver and its USB device cannot be had here. Every entry point is declared as the
 * C# side declares it: status codes as in EThesyconSDKWrapper.cs, wide strings as UTF-16, and
 * the structures laid out as the C# declares them.
 *
 * It stands in for one kind of device, of which the setting EVTEVO_USB_AUDIO_DEVICES (an
 * environment variable, default 1) gives the count, so that a run can have none. Each device keeps
 * what is set and gives it back. A firmware image is really loaded from the file given, and a DFU
 * download, upload or revert runs as a state machine that advances on each GetDfuStatus poll.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define TSTATUS_SUCCESS 0x00
#define TSTATUS_NO_MORE_ITEMS 0x22
#define TSTATUS_NO_DEVICES 0x23
#define TSTATUS_NOT_SUPPORTED 0x30
#define TSTATUS_NOT_OPENED 0x33
#define TSTATUS_NOT_INITIALIZED 0x36
#define TSTATUS_INVALID_PARAMETER 0x41
#define TSTATUS_INVALID_INDEX 0x47
#define TSTATUS_INVALID_HANDLE 0x48
#define TSTATUS_WRONG_DEVICE_STATE 0x73
#define TSTATUS_BUFFER_TOO_SMALL 0x74
#define TSTATUS_ALREADY_OPEN 0x85
#define TSTATUS_OPEN_FILE_FAILED 0x90
#define TSTATUS_READ_FILE_FAILED 0x91

#define API_MAJOR 4
#define API_MINOR 1
#define MAX_DEVICES 4
#define INPUTS 6
#define OUTPUTS 4
#define INPUT_UNIT 10
#define OUTPUT_UNIT 20
#define VOLUME_MIN (-0x7F00)
#define VOLUME_MAX 0
#define VOLUME_STEP 0x100

typedef uint16_t wchar16;

typedef struct { uint32_t usbVendorId, usbProductId, usbRevisionId; wchar16 serialNumberString[128], manufacturerString[128], productString[128]; uint32_t flags; } device_properties;
typedef struct { uint32_t channelIndex, isInput, flags; uint8_t featureUnitId, featureUnitLogicalChannel; int16_t volumeRangeMin, volumeRangeMax; uint16_t volumeRangeStep; wchar16 channelNameString[128]; uint32_t reserved[16]; } channel_property;
typedef struct { uint32_t formatId, bitsPerSample, numberOfChannels; wchar16 formatNameString[128]; uint32_t reserved[16]; } stream_format;
typedef struct { uint32_t clockSourceId, clockSourceUnitId, clockSelectorPinNumber, clockIsValid, sampleRate; wchar16 clockNameString[128]; int32_t clockSourceType; uint32_t externalSampleRate, flags; } clock_source;
typedef struct { uint32_t apiVersionMajor, apiVersionMinor, driverVersionMajor, driverVersionMinor, driverVersionSub, flags; } driver_info;

enum { DFU_IDLE, DFU_INITIALIZING, DFU_ENTERING_DFU, DFU_IN_PROGRESS, DFU_ENTERING_APP, DFU_FINISHED, DFU_FAILED };

static const uint32_t sample_rates[] = { 44100, 48000, 96000 };
static const uint32_t format_bits[] = { 24, 16 };

typedef struct {
    int open;
    uint32_t sample_rate, clock_source, format[2];
    int streaming_mode;
    int16_t volume[2][1 + (INPUTS > OUTPUTS ? INPUTS : OUTPUTS)];
    uint8_t mute[2][1 + (INPUTS > OUTPUTS ? INPUTS : OUTPUTS)];
    unsigned char *firmware;
    int firmware_size;
} device_t;

static device_t devices[MAX_DEVICES];
static int enumerated = -1;
static int asio_buffer_size = 512;
static int usb_streaming_mode = 4;
static unsigned char *image;
static int image_size;
static int dfu_state = DFU_IDLE, dfu_current, dfu_total, dfu_completion, dfu_device, dfu_kind;

static int device_count(void)
{
    const char *setting = getenv("EVTEVO_USB_AUDIO_DEVICES");
    int count = setting ? atoi(setting) : 1;
    return count < 0 ? 0 : count > MAX_DEVICES ? MAX_DEVICES : count;
}

static void widen(wchar16 *target, const char *text, int max)
{
    int i = 0;
    for (; text[i] && i < max - 1; i++)
        target[i] = (unsigned char)text[i];
    target[i] = 0;
}

static device_t *by_handle(int handle)
{
    return handle >= 1 && handle <= MAX_DEVICES && devices[handle - 1].open ? &devices[handle - 1] : NULL;
}

int TUSBAUDIO_GetApiVersion(void) { return (API_MAJOR << 16) | API_MINOR; }
int TUSBAUDIO_CheckApiVersion(int major, int minor) { return major == API_MAJOR && minor <= API_MINOR; }

int TUSBAUDIO_RegisterPnPNotification(void *arrival, void *removal, void *window, int message, int flags)
{
    (void)arrival; (void)removal; (void)window; (void)message; (void)flags;
    return TSTATUS_SUCCESS;
}

void TUSBAUDIO_UnregisterPnpNotification(void) { }

int TUSBAUDIO_EnumerateDevices(void)
{
    enumerated = device_count();
    for (int i = 0; i < enumerated; i++) {
        device_t *d = &devices[i];
        if (d->sample_rate)
            continue;
        d->sample_rate = 48000;
        d->streaming_mode = 1;
        for (int c = 0; c <= (INPUTS > OUTPUTS ? INPUTS : OUTPUTS); c++)
            d->volume[0][c] = d->volume[1][c] = -0x1400;
        d->firmware_size = 4096;
        d->firmware = calloc(1, (size_t)d->firmware_size);
        memcpy(d->firmware, "EVTEVO-FW 1.0", 13);
    }
    return TSTATUS_SUCCESS;
}

int TUSBAUDIO_GetDeviceCount(void) { return enumerated < 0 ? 0 : enumerated; }

int TUSBAUDIO_OpenDeviceByIndex(int index, int *handle)
{
    if (index < 0 || index >= TUSBAUDIO_GetDeviceCount())
        return TSTATUS_INVALID_INDEX;
    if (devices[index].open)
        return TSTATUS_ALREADY_OPEN;
    devices[index].open = 1;
    *handle = index + 1;
    return TSTATUS_SUCCESS;
}

int TUSBAUDIO_CloseDevice(int handle)
{
    device_t *d = by_handle(handle);
    if (!d)
        return TSTATUS_INVALID_HANDLE;
    d->open = 0;
    return TSTATUS_SUCCESS;
}

int TUSBAUDIO_GetDeviceProperties(int handle, device_properties *p)
{
    char serial[32];
    if (!by_handle(handle))
        return TSTATUS_INVALID_HANDLE;
    memset(p, 0, sizeof *p);
    p->usbVendorId = 0x28E8;
    p->usbProductId = 0x0002;
    p->usbRevisionId = 0x0100;
    snprintf(serial, sizeof serial, "SA%04d", handle - 1);
    widen(p->serialNumberString, serial, 128);
    widen(p->manufacturerString, "EVTEVO", 128);
    widen(p->productString, "EVTEVO USB Audio", 128);
    p->flags = 0x0002 | 0x0010 | 0x0200;
    return TSTATUS_SUCCESS;
}

int TUSBAUDIO_GetDeviceInstanceIdString(int handle, char *buffer, int max)
{
    if (!by_handle(handle))
        return TSTATUS_INVALID_HANDLE;
    if (snprintf(buffer, (size_t)max, "USB\\VID_28E8&PID_0002\\SA%04d", handle - 1) >= max)
        return TSTATUS_BUFFER_TOO_SMALL;
    return TSTATUS_SUCCESS;
}

int TUSBAUDIO_RegisterDeviceNotification(int handle, int filter, void *event, int flags)
{
    (void)filter; (void)event; (void)flags;
    return by_handle(handle) ? TSTATUS_SUCCESS : TSTATUS_INVALID_HANDLE;
}

int TUSBAUDIO_ReadDeviceNotification(int handle, int *type, void *buffer, int size, int *returned)
{
    (void)type; (void)buffer; (void)size;
    *returned = 0;
    return by_handle(handle) ? TSTATUS_NO_MORE_ITEMS : TSTATUS_INVALID_HANDLE;
}

/* ---- sample rate, clock and formats ---- */

int TUSBAUDIO_GetSupportedSampleRates(int handle, unsigned max, uint32_t *rates, int *count)
{
    if (!by_handle(handle))
        return TSTATUS_INVALID_HANDLE;
    *count = 0;
    for (unsigned i = 0; i < sizeof sample_rates / sizeof *sample_rates && i < max; i++)
        rates[(*count)++] = sample_rates[i];
    return TSTATUS_SUCCESS;
}

int TUSBAUDIO_GetCurrentSampleRate(int handle, int *rate)
{
    device_t *d = by_handle(handle);
    if (!d)
        return TSTATUS_INVALID_HANDLE;
    *rate = (int)d->sample_rate;
    return TSTATUS_SUCCESS;
}

int TUSBAUDIO_SetSampleRate(int handle, int rate)
{
    device_t *d = by_handle(handle);
    if (!d)
        return TSTATUS_INVALID_HANDLE;
    for (unsigned i = 0; i < sizeof sample_rates / sizeof *sample_rates; i++)
        if ((int)sample_rates[i] == rate) {
            d->sample_rate = (uint32_t)rate;
            return TSTATUS_SUCCESS;
        }
    return TSTATUS_INVALID_PARAMETER;
}

static void describe_clock(device_t *d, uint32_t id, clock_source *c)
{
    memset(c, 0, sizeof *c);
    c->clockSourceId = id;
    c->clockSourceUnitId = 40 + id;
    c->clockSelectorPinNumber = id + 1;
    c->clockIsValid = id == 0;
    c->sampleRate = id == 0 ? d->sample_rate : 0;
    c->clockSourceType = id == 0 ? 2 : 0;
    widen(c->clockNameString, id == 0 ? "Internal" : "External S/PDIF", 128);
}

int TUSBAUDIO_GetSupportedClockSources(int handle, int max, clock_source *sources, uint32_t *count)
{
    device_t *d = by_handle(handle);
    if (!d)
        return TSTATUS_INVALID_HANDLE;
    *count = 0;
    for (uint32_t id = 0; id < 2 && (int)id < max; id++)
        describe_clock(d, id, &sources[(*count)++]);
    return TSTATUS_SUCCESS;
}

int TUSBAUDIO_GetCurrentClockSource(int handle, clock_source *source)
{
    device_t *d = by_handle(handle);
    if (!d)
        return TSTATUS_INVALID_HANDLE;
    describe_clock(d, d->clock_source, source);
    return TSTATUS_SUCCESS;
}

int TUSBAUDIO_SetCurrentClockSource(int handle, uint32_t id)
{
    device_t *d = by_handle(handle);
    if (!d)
        return TSTATUS_INVALID_HANDLE;
    if (id > 1)
        return TSTATUS_INVALID_PARAMETER;
    d->clock_source = id;
    return TSTATUS_SUCCESS;
}

static void describe_format(int input, uint32_t id, stream_format *f)
{
    char name[64];
    memset(f, 0, sizeof *f);
    f->formatId = id;
    f->bitsPerSample = format_bits[id];
    f->numberOfChannels = input ? INPUTS : OUTPUTS;
    snprintf(name, sizeof name, "%u channels %u bit", f->numberOfChannels, f->bitsPerSample);
    widen(f->formatNameString, name, 128);
}

int TUSBAUDIO_GetSupportedStreamFormats(int handle, int input, int max, stream_format *formats, int *count)
{
    if (!by_handle(handle))
        return TSTATUS_INVALID_HANDLE;
    *count = 0;
    for (uint32_t id = 0; id < 2 && (int)id < max; id++)
        describe_format(input, id, &formats[(*count)++]);
    return TSTATUS_SUCCESS;
}

int TUSBAUDIO_GetCurrentStreamFormat(int handle, int input, stream_format *format)
{
    device_t *d = by_handle(handle);
    if (!d)
        return TSTATUS_INVALID_HANDLE;
    describe_format(input, d->format[input != 0], format);
    return TSTATUS_SUCCESS;
}

int TUSBAUDIO_SetCurrentStreamFormat(int handle, int input, uint32_t id)
{
    device_t *d = by_handle(handle);
    if (!d)
        return TSTATUS_INVALID_HANDLE;
    if (id > 1)
        return TSTATUS_INVALID_PARAMETER;
    d->format[input != 0] = id;
    return TSTATUS_SUCCESS;
}

/* ---- channels, volume and mute ---- */

int TUSBAUDIO_GetChannelProperties(int handle, int input, int max, channel_property *channels, int *count)
{
    char name[32];
    if (!by_handle(handle))
        return TSTATUS_INVALID_HANDLE;
    *count = 0;
    for (int c = 1; c <= (input ? INPUTS : OUTPUTS) && *count < max; c++) {
        channel_property *p = &channels[(*count)++];
        memset(p, 0, sizeof *p);
        p->channelIndex = (uint32_t)c - 1;
        p->isInput = input != 0;
        p->featureUnitId = input ? INPUT_UNIT : OUTPUT_UNIT;
        p->featureUnitLogicalChannel = (uint8_t)c;
        p->volumeRangeMin = VOLUME_MIN;
        p->volumeRangeMax = VOLUME_MAX;
        p->volumeRangeStep = VOLUME_STEP;
        snprintf(name, sizeof name, "%s %d", input ? "Input" : "Output", c);
        widen(p->channelNameString, name, 128);
    }
    return TSTATUS_SUCCESS;
}

/* Finds the stored value a request addresses: unit 10 or 20, channel 0 (master) or one channel. */
static int control(device_t *d, uint8_t unit, uint8_t channel, int16_t **volume, uint8_t **mute)
{
    int input = unit == INPUT_UNIT;
    if ((unit != INPUT_UNIT && unit != OUTPUT_UNIT) || channel > (input ? INPUTS : OUTPUTS))
        return TSTATUS_INVALID_PARAMETER;
    *volume = &d->volume[input][channel];
    *mute = &d->mute[input][channel];
    return TSTATUS_SUCCESS;
}

int TUSBAUDIO_AudioControlRequestSet(int handle, uint8_t unit, uint8_t request, uint8_t selector, uint8_t channel,
                                     void *block, uint32_t length, uint32_t *transferred, uint32_t timeout)
{
    device_t *d = by_handle(handle);
    int16_t *volume;
    uint8_t *mute;
    (void)timeout;
    if (!d)
        return TSTATUS_INVALID_HANDLE;
    int status = control(d, unit, channel, &volume, &mute);
    if (status != TSTATUS_SUCCESS)
        return status;
    if (request != 1)
        return TSTATUS_NOT_SUPPORTED;
    if (selector == 2 && length >= 2) {
        int16_t value;
        memcpy(&value, block, 2);
        if (value < VOLUME_MIN || value > VOLUME_MAX)
            return TSTATUS_INVALID_PARAMETER;
        *volume = value;
        *transferred = 2;
    } else if (selector == 1 && length >= 1) {
        uint8_t value = *(uint8_t *)block;
        if (value > 1)
            return TSTATUS_INVALID_PARAMETER;
        *mute = value;
        *transferred = 1;
    } else {
        return TSTATUS_NOT_SUPPORTED;
    }
    return TSTATUS_SUCCESS;
}

int TUSBAUDIO_AudioControlRequestGet(int handle, uint8_t unit, uint8_t request, uint8_t selector, uint8_t channel,
                                     void *block, uint32_t length, uint32_t *transferred, uint32_t timeout)
{
    device_t *d = by_handle(handle);
    int16_t *volume;
    uint8_t *mute;
    (void)timeout;
    if (!d)
        return TSTATUS_INVALID_HANDLE;
    int status = control(d, unit, channel, &volume, &mute);
    if (status != TSTATUS_SUCCESS)
        return status;
    if (request == 2 && selector == 2) {
        int16_t range[4] = { 1, VOLUME_MIN, VOLUME_MAX, VOLUME_STEP };
        if (length < sizeof range)
            return TSTATUS_BUFFER_TOO_SMALL;
        memcpy(block, range, sizeof range);
        *transferred = sizeof range;
    } else if (request == 1 && selector == 2 && length >= 2) {
        memcpy(block, volume, 2);
        *transferred = 2;
    } else if (request == 1 && selector == 1 && length >= 1) {
        *(uint8_t *)block = *mute;
        *transferred = 1;
    } else {
        return TSTATUS_NOT_SUPPORTED;
    }
    return TSTATUS_SUCCESS;
}

/* ---- descriptors and driver ---- */

int TUSBAUDIO_GetUsbConfigDescriptor(int handle, unsigned char *buffer, int size, int *returned)
{
    static const unsigned char config[9] = { 9, 2, 9, 0, 4, 1, 0, 0x80, 250 };
    if (!by_handle(handle))
        return TSTATUS_INVALID_HANDLE;
    if (size < (int)sizeof config)
        return TSTATUS_BUFFER_TOO_SMALL;
    memcpy(buffer, config, sizeof config);
    *returned = sizeof config;
    return TSTATUS_SUCCESS;
}

int TUSBAUDIO_GetUsbStringDescriptorString(int handle, uint8_t index, int language, wchar16 *text, int max)
{
    char serial[32];
    const char *strings[] = { "", "EVTEVO", "EVTEVO USB Audio", serial };
    (void)language;
    if (!by_handle(handle))
        return TSTATUS_INVALID_HANDLE;
    if (index == 0 || index >= sizeof strings / sizeof *strings)
        return TSTATUS_INVALID_INDEX;
    snprintf(serial, sizeof serial, "SA%04d", handle - 1);
    widen(text, strings[index], max);
    return TSTATUS_SUCCESS;
}

int TUSBAUDIO_GetDriverInfo(driver_info *info)
{
    info->apiVersionMajor = API_MAJOR;
    info->apiVersionMinor = API_MINOR;
    info->driverVersionMajor = 1;
    info->driverVersionMinor = 0;
    info->driverVersionSub = 0;
    info->flags = 0;
    return TSTATUS_SUCCESS;
}

int TUSBAUDIO_GetUsbStreamingMode(int *mode) { *mode = usb_streaming_mode; return TSTATUS_SUCCESS; }

int TUSBAUDIO_SetUsbStreamingMode(int mode)
{
    if (mode != 1 && mode != 2 && mode != 4 && mode != 8 && mode != 12 && mode != 16 && mode != 32)
        return TSTATUS_INVALID_PARAMETER;
    usb_streaming_mode = mode;
    return TSTATUS_SUCCESS;
}

int TUSBAUDIO_GetASIOBufferSize(int *size) { *size = asio_buffer_size; return TSTATUS_SUCCESS; }

/* 0 asks for the driver's automatic size; other sizes must lie in 16..65536 samples. */
int TUSBAUDIO_SetASIOBufferSize(int size)
{
    if (size != 0 && (size < 16 || size > 65536))
        return TSTATUS_INVALID_PARAMETER;
    asio_buffer_size = size;
    return TSTATUS_SUCCESS;
}

int TUSBAUDIO_GetMinimumASIOBufferSize(int rate, int *size)
{
    if (rate <= 0)
        return TSTATUS_INVALID_PARAMETER;
    *size = rate > 48000 ? 128 : 64;
    return TSTATUS_SUCCESS;
}

int TUSBAUDIO_GetDeviceUsbMode(int handle, int *mode)
{
    if (!by_handle(handle))
        return TSTATUS_INVALID_HANDLE;
    *mode = dfu_state != DFU_IDLE && dfu_state != DFU_FINISHED && dfu_state != DFU_FAILED && dfu_device == handle - 1;
    return TSTATUS_SUCCESS;
}

int TUSBAUDIO_GetDeviceStreamingMode(int handle, int *mode)
{
    device_t *d = by_handle(handle);
    if (!d)
        return TSTATUS_INVALID_HANDLE;
    *mode = d->streaming_mode;
    return TSTATUS_SUCCESS;
}

int TUSBAUDIO_SetDeviceStreamingMode(int handle, int mode, unsigned flags)
{
    device_t *d = by_handle(handle);
    (void)flags;
    if (!d)
        return TSTATUS_INVALID_HANDLE;
    if (mode != 1 && mode != 2)
        return TSTATUS_INVALID_PARAMETER;
    d->streaming_mode = mode;
    return TSTATUS_SUCCESS;
}

/* ---- status strings ---- */

static const char *status_text(int code)
{
    switch (code) {
    case TSTATUS_SUCCESS: return "TSTATUS_SUCCESS";
    case TSTATUS_NO_MORE_ITEMS: return "TSTATUS_NO_MORE_ITEMS";
    case TSTATUS_NO_DEVICES: return "TSTATUS_NO_DEVICES";
    case TSTATUS_NOT_SUPPORTED: return "TSTATUS_NOT_SUPPORTED";
    case TSTATUS_NOT_OPENED: return "TSTATUS_NOT_OPENED";
    case TSTATUS_NOT_INITIALIZED: return "TSTATUS_NOT_INITIALIZED";
    case TSTATUS_INVALID_PARAMETER: return "TSTATUS_INVALID_PARAMETER";
    case TSTATUS_INVALID_INDEX: return "TSTATUS_INVALID_INDEX";
    case TSTATUS_INVALID_HANDLE: return "TSTATUS_INVALID_HANDLE";
    case TSTATUS_WRONG_DEVICE_STATE: return "TSTATUS_WRONG_DEVICE_STATE";
    case TSTATUS_BUFFER_TOO_SMALL: return "TSTATUS_BUFFER_TOO_SMALL";
    case TSTATUS_ALREADY_OPEN: return "TSTATUS_ALREADY_OPEN";
    case TSTATUS_OPEN_FILE_FAILED: return "TSTATUS_OPEN_FILE_FAILED";
    case TSTATUS_READ_FILE_FAILED: return "TSTATUS_READ_FILE_FAILED";
    default: return "TSTATUS_UNKNOWN";
    }
}

const char *TUSBAUDIO_StatusCodeStringA(int code) { return status_text(code); }

const wchar16 *TUSBAUDIO_StatusCodeStringW(int code)
{
    static wchar16 text[64];
    widen(text, status_text(code), 64);
    return text;
}

/* ---- firmware and DFU ---- */

static int keep_image(const unsigned char *bytes, int size)
{
    free(image);
    image = malloc(size > 0 ? (size_t)size : 1);
    memcpy(image, bytes, (size_t)size);
    image_size = size;
    return TSTATUS_SUCCESS;
}

int TUSBAUDIO_LoadFirmwareImageFromBuffer(const char *buffer, int size, int flags)
{
    (void)flags;
    if (!buffer || size <= 0)
        return TSTATUS_INVALID_PARAMETER;
    return keep_image((const unsigned char *)buffer, size);
}

int TUSBAUDIO_LoadFirmwareImageFromFile(const wchar16 *name, int flags)
{
    char path[4096];
    int n = 0;
    (void)flags;
    for (; name && name[n] && n < (int)sizeof path - 1; n++)
        path[n] = name[n] < 0x80 ? (char)name[n] : '?';
    path[n] = 0;
    FILE *file = fopen(path, "rb");
    if (!file)
        return TSTATUS_OPEN_FILE_FAILED;
    fseek(file, 0, SEEK_END);
    long size = ftell(file);
    fseek(file, 0, SEEK_SET);
    unsigned char *bytes = malloc(size > 0 ? (size_t)size : 1);
    int status = size > 0 && fread(bytes, 1, (size_t)size, file) == (size_t)size ? keep_image(bytes, (int)size) : TSTATUS_READ_FILE_FAILED;
    free(bytes);
    fclose(file);
    return status;
}

int TUSBAUDIO_GetFirmwareImageSize(int *size, int flags)
{
    (void)flags;
    if (!image)
        return TSTATUS_NOT_INITIALIZED;
    *size = image_size;
    return TSTATUS_SUCCESS;
}

int TUSBAUDIO_GetFirmwareImage(unsigned char *buffer, int size, int *returned, int flags)
{
    (void)flags;
    if (!image)
        return TSTATUS_NOT_INITIALIZED;
    if (size < image_size)
        return TSTATUS_BUFFER_TOO_SMALL;
    memcpy(buffer, image, (size_t)image_size);
    *returned = image_size;
    return TSTATUS_SUCCESS;
}

int TUSBAUDIO_UnloadFirmwareImage(void)
{
    free(image);
    image = NULL;
    image_size = 0;
    return TSTATUS_SUCCESS;
}

enum { DFU_DOWNLOAD, DFU_UPLOAD, DFU_REVERT };

static int start_dfu(int index, int kind)
{
    if (index < 0 || index >= TUSBAUDIO_GetDeviceCount())
        return TSTATUS_NO_DEVICES;
    if (dfu_state != DFU_IDLE)
        return TSTATUS_WRONG_DEVICE_STATE;
    if (kind == DFU_DOWNLOAD && !image)
        return TSTATUS_NOT_INITIALIZED;
    dfu_device = index;
    dfu_kind = kind;
    dfu_current = 0;
    dfu_total = kind == DFU_DOWNLOAD ? image_size : devices[index].firmware_size;
    dfu_completion = TSTATUS_SUCCESS;
    dfu_state = DFU_INITIALIZING;
    return TSTATUS_SUCCESS;
}

int TUSBAUDIO_StartDfuDownload(int index, int target, int flags) { (void)target; (void)flags; return start_dfu(index, DFU_DOWNLOAD); }
int TUSBAUDIO_StartDfuUpload(int index, int target, int flags) { (void)target; (void)flags; return start_dfu(index, DFU_UPLOAD); }
int TUSBAUDIO_StartDfuRevertToFactoryImage(int index, int flags) { (void)flags; return start_dfu(index, DFU_REVERT); }

/* Each poll moves the process one step on: into DFU mode, a quarter of the image at a time, back
 * to application mode, and finished. */
int TUSBAUDIO_GetDfuStatus(int *state, int *current, int *total, int *completion)
{
    device_t *d = &devices[dfu_device];
    switch (dfu_state) {
    case DFU_INITIALIZING:
        dfu_state = DFU_ENTERING_DFU;
        break;
    case DFU_ENTERING_DFU:
        dfu_state = DFU_IN_PROGRESS;
        break;
    case DFU_IN_PROGRESS:
        dfu_current += (dfu_total + 3) / 4;
        if (dfu_current >= dfu_total) {
            dfu_current = dfu_total;
            if (dfu_kind == DFU_DOWNLOAD) {
                free(d->firmware);
                d->firmware = malloc((size_t)image_size);
                memcpy(d->firmware, image, (size_t)image_size);
                d->firmware_size = image_size;
            } else if (dfu_kind == DFU_UPLOAD) {
                keep_image(d->firmware, d->firmware_size);
            } else {
                memset(d->firmware, 0, (size_t)d->firmware_size);
                memcpy(d->firmware, "EVTEVO-FW 1.0", 13);
            }
            dfu_state = DFU_ENTERING_APP;
        }
        break;
    case DFU_ENTERING_APP:
        dfu_state = DFU_FINISHED;
        break;
    }
    *state = dfu_state;
    *current = dfu_current;
    *total = dfu_total;
    *completion = dfu_completion;
    return TSTATUS_SUCCESS;
}

int TUSBAUDIO_EndDfuProc(void)
{
    dfu_state = DFU_IDLE;
    return TSTATUS_SUCCESS;
}
