/*
 * Stand-in for javsaudio.dll, the native audio engine of 002_EVTEVOAudio, which drives a sound
 * device and cannot be had here. Every entry point is declared as the C# side declares it.
 *
 * Files get real work: libsndfile reads, decodes and writes WAV and Ogg Vorbis (the reader, the
 * player's decoding, the recorder's file), and the ffmpeg program does what libsndfile cannot
 * (Vorbis comments of any name, Ogg to AAC, WMA to and from Ogg, Ogg to stereo, cutting).
 *
 * The sound device is a stand-in: the device list comes from the setting EVTEVO_AUDIO_DEVICES,
 * "driver|name|inputs|outputs" entries separated by ';'. A clock thread per open device,
 * recorder or player paces buffers in real time: it gives the device callbacks and the recorder
 * a generated input signal (a sine of 220 Hz times the channel number, at -12 dBFS), and takes
 * the player's output.
 */
#include <math.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/wait.h>
#include <time.h>
#include <unistd.h>
#include <sndfile.h>

#define MAX_CHANNELS 32
#define MAX_DEVICES 32
#define FRAMES 1024
#define RATE 48000

/* ---- shared structures, laid out as the managed declarations read them ---- */

typedef struct { int open, sample_rate, input_buffer_size, output_buffer_size; } javsaudio_device;
typedef struct { int number_channels, number_samples, data_size, stream_state; float **data; } javsaudio_buffer;
typedef struct { double duration; int seekable, number_channels, sample_rate, bit_rate, eof; } javsaudio_reader;
typedef struct { const char *name, *driver_type; int number_inputs, number_outputs, default_sample_rate, has_control_panel; } javsaudio_device_info;
typedef struct { int num_channels; float peaks[MAX_CHANNELS]; float decibels[MAX_CHANNELS]; } javsaudio_frame_stats;
typedef struct { uint64_t sample_count; int event_type, new_status, error; void *data; } javsaudio_recorder_event_data;
typedef struct { int status_code, percentage; } javsaudio_transcode_status;

typedef int (*device_callback)(void *device, javsaudio_buffer *in, javsaudio_buffer *out, void *data);
typedef int (*recorder_event_callback)(void *recorder, javsaudio_recorder_event_data *data, void *user);
typedef int (*buffer_callback)(javsaudio_buffer *buffer, void *data);
typedef void (*player_status_callback)(void *player, int status, void *user);
typedef void (*player_stats_callback)(void *player, javsaudio_frame_stats *stats, void *user);
typedef void (*transcode_callback)(javsaudio_transcode_status *status);
typedef void (*cut_progress)(int progress, void *context);

enum { CODEC_VORBIS = 2 };
enum { CONTAINER_OGG = 2, CONTAINER_OGG_MULTI = 3 };
enum { REC_NOT_READY = 1, REC_PREPARED, REC_RECORDING, REC_STOPPED, REC_ERROR };
enum { EV_STATUS = 0, EV_FILE_START, EV_FILE_COMPLETE, EV_ERROR, EV_STATS };
enum { PLAY_NO_FILES = 0, PLAY_PLAYING, PLAY_PAUSED, PLAY_END };
enum { MIX_MONO, MIX_STEREO, MIX_LEFT, MIX_RIGHT };
enum { TR_OK = 0, TR_INPUT_FILE_ERROR = -4, TR_OUTPUT_FILE_ERROR = -6, TR_WRITE_ERROR = -7 };
enum { STEP_INIT = 0, STEP_PROCESSING, STEP_COMPLETED };

/* ---- the device list ---- */

static javsaudio_device_info devices[MAX_DEVICES];
static int device_count = -1;
static pthread_mutex_t list_lock = PTHREAD_MUTEX_INITIALIZER;

static void load_devices(void)
{
    pthread_mutex_lock(&list_lock);
    if (device_count < 0) {
        const char *setting = getenv("EVTEVO_AUDIO_DEVICES");
        char *copy = strdup(setting ? setting : ""), *save = NULL, *entry;
        device_count = 0;
        for (entry = strtok_r(copy, ";", &save); entry && device_count < MAX_DEVICES; entry = strtok_r(NULL, ";", &save)) {
            char *field_save = NULL;
            char *driver = strtok_r(entry, "|", &field_save), *name = strtok_r(NULL, "|", &field_save);
            char *inputs = strtok_r(NULL, "|", &field_save), *outputs = strtok_r(NULL, "|", &field_save);
            if (!driver || !name || !inputs || !outputs)
                continue;
            javsaudio_device_info *d = &devices[device_count++];
            d->driver_type = strdup(driver);
            d->name = strdup(name);
            d->number_inputs = atoi(inputs) > MAX_CHANNELS ? MAX_CHANNELS : atoi(inputs);
            d->number_outputs = atoi(outputs) > MAX_CHANNELS ? MAX_CHANNELS : atoi(outputs);
            d->default_sample_rate = RATE;
            d->has_control_panel = 0;
        }
        free(copy);
    }
    pthread_mutex_unlock(&list_lock);
}

int javsaudio_init(void) { load_devices(); return 0; }
void javsaudio_cleanup(void) { }
int javsaudio_device_get_count(void) { load_devices(); return device_count; }

javsaudio_device_info *javsaudio_device_get(int number)
{
    load_devices();
    return number >= 0 && number < device_count ? &devices[number] : NULL;
}

static int find_device(const char *driver_type, const char *name, int want_inputs)
{
    load_devices();
    for (int i = 0; i < device_count; i++) {
        if ((want_inputs ? devices[i].number_inputs : devices[i].number_outputs) > 0
            && (!driver_type || strcmp(devices[i].driver_type, driver_type) == 0)
            && name && strcmp(devices[i].name, name) == 0)
            return i;
    }
    return -1;
}

int javsaudio_device_find_input_by_name(const char *driver_type, const char *name) { return find_device(driver_type, name, 1); }
int javsaudio_device_find_output_by_name(const char *driver_type, const char *name) { return find_device(driver_type, name, 0); }

int javsaudio_device_get_default_output(void)
{
    load_devices();
    for (int i = 0; i < device_count; i++)
        if (devices[i].number_outputs > 0)
            return i;
    return -1;
}

/* ---- buffers and the clock ---- */

javsaudio_buffer *javsaudio_buffer_create(int channels, int samples)
{
    javsaudio_buffer *b = calloc(1, sizeof *b);
    b->number_channels = channels;
    b->number_samples = samples;
    b->data_size = samples;
    b->data = calloc(channels > 0 ? channels : 1, sizeof(float *));
    for (int c = 0; c < channels; c++)
        b->data[c] = calloc(samples > 0 ? samples : 1, sizeof(float));
    return b;
}

void javsaudio_buffer_delete(javsaudio_buffer *b)
{
    if (!b)
        return;
    for (int c = 0; c < b->number_channels; c++)
        free(b->data[c]);
    free(b->data);
    free(b);
}

/* The generated input signal; phase counts frames since the clock started. */
static void generate(javsaudio_buffer *b, uint64_t phase)
{
    for (int c = 0; c < b->number_channels; c++)
        for (int i = 0; i < b->number_samples; i++)
            b->data[c][i] = 0.25f * (float)sin(2.0 * M_PI * 220.0 * (c + 1) * (double)(phase + i) / RATE);
}

static void peaks(javsaudio_buffer *b, javsaudio_frame_stats *stats)
{
    memset(stats, 0, sizeof *stats);
    stats->num_channels = b->number_channels;
    for (int c = 0; c < b->number_channels && c < MAX_CHANNELS; c++) {
        for (int i = 0; i < b->number_samples; i++)
            if (fabsf(b->data[c][i]) > stats->peaks[c])
                stats->peaks[c] = fabsf(b->data[c][i]);
        stats->decibels[c] = stats->peaks[c] > 0 ? 20.0f * log10f(stats->peaks[c]) : -96.0f;
    }
}

/* Sleeps until the clock's next buffer is due, so buffers come at the device's pace. */
static void tick(struct timespec *next)
{
    long period = (long)((double)FRAMES / RATE * 1e9);
    next->tv_nsec += period;
    while (next->tv_nsec >= 1000000000L) { next->tv_nsec -= 1000000000L; next->tv_sec++; }
    clock_nanosleep(CLOCK_MONOTONIC, TIMER_ABSTIME, next, NULL);
}

/* ---- the device ---- */

typedef struct {
    javsaudio_device pub;          /* first, so the handle reads as javsaudio_device */
    javsaudio_device_info *info;
    device_callback callback;
    void *data;
    pthread_t thread;
    volatile int running;
} device_t;

static void *device_clock(void *arg)
{
    device_t *d = arg;
    javsaudio_buffer *in = javsaudio_buffer_create(d->info->number_inputs, FRAMES);
    javsaudio_buffer *out = javsaudio_buffer_create(d->info->number_outputs, FRAMES);
    struct timespec next;
    uint64_t phase = 0;
    clock_gettime(CLOCK_MONOTONIC, &next);
    while (d->running) {
        generate(in, phase);
        phase += FRAMES;
        d->callback(d, in, out, d->data);
        tick(&next);
    }
    javsaudio_buffer_delete(in);
    javsaudio_buffer_delete(out);
    return NULL;
}

int javsaudio_device_open(device_t **stream, int device_num, int sample_rate, device_callback callback, void *data)
{
    javsaudio_device_info *info = javsaudio_device_get(device_num);
    if (!info || !callback)
        return -1;
    device_t *d = calloc(1, sizeof *d);
    d->info = info;
    d->callback = callback;
    d->data = data;
    d->pub.open = 1;
    d->pub.sample_rate = sample_rate > 0 ? sample_rate : RATE;
    d->pub.input_buffer_size = FRAMES;
    d->pub.output_buffer_size = FRAMES;
    *stream = d;
    return 0;
}

int javsaudio_device_start(device_t *d)
{
    if (!d || d->running)
        return -1;
    d->running = 1;
    return pthread_create(&d->thread, NULL, device_clock, d);
}

int javsaudio_device_stop(device_t *d)
{
    if (!d || !d->running)
        return -1;
    d->running = 0;
    pthread_join(d->thread, NULL);
    return 0;
}

void javsaudio_device_close(device_t *d)
{
    if (!d)
        return;
    javsaudio_device_stop(d);
    free(d);
}

/* ---- the reader ---- */

typedef struct {
    javsaudio_reader pub;          /* first, so the handle reads as javsaudio_reader */
    SNDFILE *file;
    SF_INFO info;
    sf_count_t position;
} reader_t;

reader_t *javsaudio_reader_create_auto(int codec, int container) { (void)codec; (void)container; return calloc(1, sizeof(reader_t)); }

int javsaudio_reader_close(reader_t *r)
{
    if (r->file)
        sf_close(r->file);
    r->file = NULL;
    return 0;
}

int javsaudio_reader_open(reader_t *r, const char *filename)
{
    javsaudio_reader_close(r);
    memset(&r->info, 0, sizeof r->info);
    r->file = sf_open(filename, SFM_READ, &r->info);
    if (!r->file)
        return -1;
    r->position = 0;
    r->pub.duration = (double)r->info.frames / r->info.samplerate;
    r->pub.seekable = r->info.seekable;
    r->pub.number_channels = r->info.channels;
    r->pub.sample_rate = r->info.samplerate;
    r->pub.eof = 0;
    return 0;
}

/* Reads up to buffer->number_samples frames, one array per channel; gives the frames read. */
static sf_count_t read_frames(SNDFILE *file, int channels, javsaudio_buffer *b, int wanted)
{
    float *interleaved = malloc(sizeof(float) * (size_t)wanted * (size_t)channels);
    sf_count_t got = sf_readf_float(file, interleaved, wanted);
    for (int c = 0; c < b->number_channels && c < channels; c++)
        for (sf_count_t i = 0; i < got; i++)
            b->data[c][i] = interleaved[i * channels + c];
    free(interleaved);
    return got;
}

long long javsaudio_reader_read(reader_t *r, javsaudio_buffer *b)
{
    if (!r->file)
        return -1;
    sf_count_t got = read_frames(r->file, r->info.channels, b, b->number_samples);
    r->position += got;
    b->number_samples = (int)got;
    if (got <= 0)
        r->pub.eof = 1;
    return got;
}

long long javsaudio_reader_seek_time(reader_t *r, double seconds)
{
    if (!r->file || seconds < 0)
        return 0;
    sf_count_t at = sf_seek(r->file, (sf_count_t)(seconds * r->info.samplerate), SEEK_SET);
    if (at < 0)
        return 0;
    r->position = at;
    r->pub.eof = 0;
    return 1;
}

double javsaudio_reader_get_position_time(reader_t *r) { return r->file ? (double)r->position / r->info.samplerate : 0; }

void javsaudio_reader_delete(reader_t *r) { if (r) { javsaudio_reader_close(r); free(r); } }

/* ---- the recorder ---- */

typedef struct {
    int device;
    char *filename, *backup_filename;
    int enabled[MAX_CHANNELS];
    float quality;
    int status;
    int format;
    SNDFILE *file, *backup;
    volatile uint64_t sample_count;
    recorder_event_callback callback;
    void *user;
    buffer_callback monitor;
    pthread_mutex_t lock;          /* guards the files between the clock and start/stop */
    pthread_t thread;
    volatile int running;
} recorder_t;

static void recorder_event(recorder_t *r, int type, int status, int error, void *data)
{
    javsaudio_recorder_event_data e = { r->sample_count, type, status, error, data };
    if (type == EV_STATUS)
        r->status = status;
    if (r->callback)
        r->callback(r, &e, r->user);
}

recorder_t *javsaudio_recorder_create(void)
{
    recorder_t *r = calloc(1, sizeof *r);
    r->device = -1;
    r->quality = 0.4f;
    r->status = REC_NOT_READY;
    pthread_mutex_init(&r->lock, NULL);
    for (int c = 0; c < MAX_CHANNELS; c++)
        r->enabled[c] = 1;
    return r;
}

void javsaudio_recorder_set_event_callback(recorder_t *r, recorder_event_callback callback, void *user) { r->callback = callback; r->user = user; }
void javsaudio_recorder_add_monitor(recorder_t *r, buffer_callback callback) { r->monitor = callback; }
/* The clock is sized for its device, so a new input stops it until the next prepare. */
static void stop_clock(recorder_t *r)
{
    if (r->running) {
        r->running = 0;
        pthread_join(r->thread, NULL);
    }
}

int javsaudio_recorder_set_input(recorder_t *r, const char *driver_type, const char *name)
{
    int found = find_device(driver_type, name, 1);
    if (found < 0)
        return -1;
    stop_clock(r);
    r->device = found;
    return 0;
}

int javsaudio_recorder_set_format(recorder_t *r, int codec, int container)
{
    if (codec == CODEC_VORBIS && (container == CONTAINER_OGG || container == CONTAINER_OGG_MULTI))
        r->format = SF_FORMAT_OGG | SF_FORMAT_VORBIS;
    else
        return -1;
    return 0;
}

static void set_string(char **target, const char *value) { free(*target); *target = value ? strdup(value) : NULL; }
void javsaudio_recorder_set_filename(recorder_t *r, const char *name) { set_string(&r->filename, name); }
void javsaudio_recorder_set_backup_filename(recorder_t *r, const char *name) { set_string(&r->backup_filename, name); }
int javsaudio_recorder_get_sample_rate(recorder_t *r) { (void)r; return RATE; }
uint64_t javsaudio_recorder_get_sample_count(recorder_t *r) { return r->sample_count; }
void javsaudio_recorder_set_quality(recorder_t *r, float quality) { r->quality = quality; }
float javsaudio_recorder_get_quality(recorder_t *r) { return r->quality; }
int javsaudio_recorder_get_number_input_channels(recorder_t *r) { return r->device >= 0 ? devices[r->device].number_inputs : 0; }

int javsaudio_recorder_enable_channel(recorder_t *r, int channel, int enable)
{
    if (channel < 0 || channel >= MAX_CHANNELS)
        return -1;
    r->enabled[channel] = enable != 0;
    return 0;
}

int javsaudio_recorder_is_channel_enabled(recorder_t *r, int channel)
{
    return channel >= 0 && channel < javsaudio_recorder_get_number_input_channels(r) && r->enabled[channel];
}

/* The enabled inputs; with none chosen, every input of the device counts. */
static int enabled_channels(recorder_t *r, int *map)
{
    int n = 0, inputs = javsaudio_recorder_get_number_input_channels(r);
    for (int c = 0; c < inputs; c++)
        if (r->enabled[c])
            map[n++] = c;
    for (int c = 0; n == 0 && c < inputs; c++)
        map[c] = c;
    return n > 0 ? n : inputs;
}

static void *recorder_clock(void *arg);

/* A recorder with no file meters its input: the clock starts here and sends levels from then on. */
int javsaudio_recorder_prepare(recorder_t *r)
{
    if (r->device < 0 || (r->filename && !r->format)) {
        recorder_event(r, EV_STATUS, REC_ERROR, 0, NULL);
        return -1;
    }
    recorder_event(r, EV_STATUS, REC_PREPARED, 0, NULL);
    if (!r->running) {
        r->running = 1;
        pthread_create(&r->thread, NULL, recorder_clock, r);
    }
    return 0;
}

static SNDFILE *open_output(recorder_t *r, const char *name, int channels)
{
    SF_INFO info = { 0 };
    info.samplerate = RATE;
    info.channels = channels;
    info.format = r->format;
    SNDFILE *file = sf_open(name, SFM_WRITE, &info);
    if (file && (r->format & SF_FORMAT_SUBMASK) == SF_FORMAT_VORBIS) {
        double quality = r->quality;
        sf_command(file, SFC_SET_VBR_ENCODING_QUALITY, &quality, sizeof quality);
    }
    return file;
}

/* Runs from prepare to delete: levels and the monitor get the kept channels every buffer, written while a file is open. */
static void *recorder_clock(void *arg)
{
    recorder_t *r = arg;
    int map[MAX_CHANNELS], channels, inputs = javsaudio_recorder_get_number_input_channels(r);
    javsaudio_buffer *in = javsaudio_buffer_create(inputs, FRAMES);
    javsaudio_buffer *kept = javsaudio_buffer_create(inputs, FRAMES);
    float *interleaved = malloc(sizeof(float) * FRAMES * (size_t)(inputs > 0 ? inputs : 1));
    javsaudio_frame_stats stats;
    struct timespec next;
    uint64_t phase = 0;
    int error = 0;
    clock_gettime(CLOCK_MONOTONIC, &next);
    while (r->running) {
        generate(in, phase);
        phase += FRAMES;
        pthread_mutex_lock(&r->lock);
        channels = enabled_channels(r, map);
        for (int c = 0; c < channels; c++)
            memcpy(kept->data[c], in->data[map[c]], sizeof(float) * FRAMES);
        if (r->file) {
            for (int i = 0; i < FRAMES; i++)
                for (int c = 0; c < channels; c++)
                    interleaved[i * channels + c] = kept->data[c][i];
            if (sf_writef_float(r->file, interleaved, FRAMES) != FRAMES && !error) {
                error = 1;
                recorder_event(r, EV_ERROR, r->status, 1, NULL);
            }
            if (r->backup)
                sf_writef_float(r->backup, interleaved, FRAMES);
            r->sample_count += FRAMES;
        }
        pthread_mutex_unlock(&r->lock);
        javsaudio_buffer view = { channels, FRAMES, FRAMES, 0, kept->data };
        peaks(&view, &stats);
        recorder_event(r, EV_STATS, r->status, 0, &stats);
        if (r->monitor)
            r->monitor(&view, NULL);
        tick(&next);
    }
    free(interleaved);
    javsaudio_buffer_delete(in);
    javsaudio_buffer_delete(kept);
    return NULL;
}

int javsaudio_recorder_start(recorder_t *r)
{
    int map[MAX_CHANNELS], channels = enabled_channels(r, map);
    if (r->file || !r->filename || (r->status != REC_PREPARED && r->status != REC_STOPPED))
        return -1;
    pthread_mutex_lock(&r->lock);
    r->file = open_output(r, r->filename, channels);
    r->backup = r->file && r->backup_filename && *r->backup_filename ? open_output(r, r->backup_filename, channels) : NULL;
    r->sample_count = 0;
    pthread_mutex_unlock(&r->lock);
    if (!r->file) {
        recorder_event(r, EV_ERROR, REC_ERROR, 1, NULL);
        recorder_event(r, EV_STATUS, REC_ERROR, 1, NULL);
        return -1;
    }
    recorder_event(r, EV_FILE_START, r->status, 0, NULL);
    recorder_event(r, EV_STATUS, REC_RECORDING, 0, NULL);
    return 0;
}

int javsaudio_recorder_stop(recorder_t *r)
{
    if (!r->file)
        return -1;
    pthread_mutex_lock(&r->lock);
    sf_close(r->file);
    r->file = NULL;
    if (r->backup)
        sf_close(r->backup);
    r->backup = NULL;
    pthread_mutex_unlock(&r->lock);
    recorder_event(r, EV_FILE_COMPLETE, r->status, 0, NULL);
    recorder_event(r, EV_STATUS, REC_STOPPED, 0, NULL);
    return 0;
}

void javsaudio_recorder_delete(recorder_t *r)
{
    if (!r)
        return;
    r->callback = NULL; /* as for the player: no events from a delete */
    r->monitor = NULL;
    stop_clock(r);
    javsaudio_recorder_stop(r);
    free(r->filename);
    free(r->backup_filename);
    free(r);
}

/* ---- the player ---- */

#define MAX_FILES 8

typedef struct {
    int device;
    SNDFILE *files[MAX_FILES];
    SF_INFO infos[MAX_FILES];
    int file_count;
    int enabled[MAX_CHANNELS];
    float volume;
    int mix;
    int status;
    sf_count_t position;
    pthread_mutex_t lock;
    player_status_callback status_callback;
    player_stats_callback stats_callback;
    void *status_user, *stats_user;
    pthread_t thread;
    volatile int running;
} player_t;

static void player_status(player_t *p, int status)
{
    p->status = status;
    if (p->status_callback)
        p->status_callback(p, status, p->status_user);
}

player_t *javsaudio_player_create(void)
{
    player_t *p = calloc(1, sizeof *p);
    p->device = -1;
    p->volume = 1.0f;
    p->mix = MIX_STEREO;
    pthread_mutex_init(&p->lock, NULL);
    for (int c = 0; c < MAX_CHANNELS; c++)
        p->enabled[c] = 1;
    return p;
}

void javsaudio_player_set_status_callback(player_t *p, player_status_callback callback, void *user) { p->status_callback = callback; p->status_user = user; }
void javsaudio_player_set_stats_callback(player_t *p, player_stats_callback callback, void *user) { p->stats_callback = callback; p->stats_user = user; }

int javsaudio_player_set_output(player_t *p, const char *driver_type, const char *name)
{
    int found = find_device(driver_type, name, 0);
    if (found < 0)
        return -1;
    p->device = found;
    return 0;
}

int javsaudio_player_get_number_input_channels(player_t *p)
{
    int n = 0;
    for (int f = 0; f < p->file_count; f++)
        n += p->infos[f].channels;
    return n;
}

int javsaudio_player_open_file(player_t *p, const char *filename)
{
    SF_INFO info = { 0 };
    if (p->file_count == MAX_FILES)
        return -1;
    SNDFILE *file = sf_open(filename, SFM_READ, &info);
    if (!file)
        return -1;
    pthread_mutex_lock(&p->lock);
    sf_seek(file, p->position, SEEK_SET);
    p->files[p->file_count] = file;
    p->infos[p->file_count++] = info;
    pthread_mutex_unlock(&p->lock);
    if (p->status == PLAY_NO_FILES)
        player_status(p, PLAY_PAUSED);
    return 0;
}

int javsaudio_player_pause(player_t *p)
{
    if (!p->running)
        return p->file_count ? 0 : -3;
    p->running = 0;
    if (!pthread_equal(pthread_self(), p->thread))
        pthread_join(p->thread, NULL);
    player_status(p, PLAY_PAUSED);
    return 0;
}

void javsaudio_player_close_files(player_t *p)
{
    javsaudio_player_pause(p);
    pthread_mutex_lock(&p->lock);
    for (int f = 0; f < p->file_count; f++)
        sf_close(p->files[f]);
    p->file_count = 0;
    p->position = 0;
    pthread_mutex_unlock(&p->lock);
    player_status(p, PLAY_NO_FILES);
}

/* Deleting reports no status: it runs from Dispose or the managed finalizer, when the owner is done. */
void javsaudio_player_delete(player_t *p) { if (p) { p->status_callback = NULL; javsaudio_player_close_files(p); free(p); } }

/* Decodes one buffer from every file and mixes the enabled channels down to the output. */
static void *player_clock(void *arg)
{
    player_t *p = arg;
    int outputs = p->device >= 0 ? devices[p->device].number_outputs : 2;
    javsaudio_buffer *out = javsaudio_buffer_create(outputs, FRAMES);
    javsaudio_frame_stats stats;
    struct timespec next;
    clock_gettime(CLOCK_MONOTONIC, &next);
    while (p->running) {
        sf_count_t longest = 0;
        int channel = 0;
        for (int c = 0; c < outputs; c++)
            memset(out->data[c], 0, sizeof(float) * FRAMES);
        pthread_mutex_lock(&p->lock);
        for (int f = 0; f < p->file_count; f++) {
            javsaudio_buffer *in = javsaudio_buffer_create(p->infos[f].channels, FRAMES);
            sf_count_t got = read_frames(p->files[f], p->infos[f].channels, in, FRAMES);
            if (got > longest)
                longest = got;
            for (int c = 0; c < in->number_channels; c++, channel++) {
                if (!p->enabled[channel])
                    continue;
                for (sf_count_t i = 0; i < got; i++) {
                    float v = in->data[c][i] * p->volume;
                    int left = p->mix == MIX_LEFT || p->mix == MIX_MONO || (p->mix == MIX_STEREO && channel % 2 == 0);
                    int right = p->mix == MIX_RIGHT || p->mix == MIX_MONO || (p->mix == MIX_STEREO && channel % 2 == 1);
                    if (left && outputs > 0) out->data[0][i] += v;
                    if (right && outputs > 1) out->data[1][i] += v;
                }
            }
            javsaudio_buffer_delete(in);
        }
        p->position += longest;
        pthread_mutex_unlock(&p->lock);
        if (p->stats_callback) {
            peaks(out, &stats);
            p->stats_callback(p, &stats, p->stats_user);
        }
        if (longest < FRAMES) {
            p->running = 0;
            player_status(p, PLAY_END);
            break;
        }
        tick(&next);
    }
    javsaudio_buffer_delete(out);
    return NULL;
}

int javsaudio_player_play(player_t *p)
{
    if (p->file_count == 0 || p->device < 0)
        return -3;
    if (p->running)
        return 0;
    if (p->status == PLAY_END)
        pthread_join(p->thread, NULL);
    p->running = 1;
    player_status(p, PLAY_PLAYING);
    return pthread_create(&p->thread, NULL, player_clock, p);
}

double javsaudio_player_get_duration(player_t *p)
{
    double longest = 0;
    for (int f = 0; f < p->file_count; f++)
        if ((double)p->infos[f].frames / p->infos[f].samplerate > longest)
            longest = (double)p->infos[f].frames / p->infos[f].samplerate;
    return longest;
}

double javsaudio_player_get_position(player_t *p) { return p->file_count ? (double)p->position / p->infos[0].samplerate : 0; }

double javsaudio_player_seek(player_t *p, double position)
{
    pthread_mutex_lock(&p->lock);
    if (p->file_count) {
        sf_count_t frame = (sf_count_t)(position * p->infos[0].samplerate);
        for (int f = 0; f < p->file_count; f++)
            sf_seek(p->files[f], frame < p->infos[f].frames ? frame : p->infos[f].frames, SEEK_SET);
        p->position = frame;
    }
    pthread_mutex_unlock(&p->lock);
    return javsaudio_player_get_position(p);
}

void javsaudio_player_set_volume(player_t *p, float volume) { p->volume = volume; }
float javsaudio_player_get_volume(player_t *p) { return p->volume; }
int javsaudio_player_get_out_mix(player_t *p) { return p->mix; }
void javsaudio_player_set_out_mix(player_t *p, int mix) { p->mix = mix; }
void javsaudio_player_enable_input_channel(player_t *p, int channel, int enable) { if (channel >= 0 && channel < MAX_CHANNELS) p->enabled[channel] = enable != 0; }

/* ---- ffmpeg ---- */

static double file_duration(const char *name)
{
    SF_INFO info = { 0 };
    SNDFILE *file = sf_open(name, SFM_READ, &info);
    if (!file)
        return 0;
    sf_close(file);
    return (double)info.frames / info.samplerate;
}

/* Runs ffmpeg with the given arguments after the input; reports progress from its -progress
 * output against the input's duration. Gives ffmpeg's exit code. */
static int run_ffmpeg(const char *input, const char **args, double duration, transcode_callback callback)
{
    int fds[2];
    const char *argv[64] = { "ffmpeg", "-nostdin", "-v", "error", "-y", "-progress", "pipe:1", "-i", input };
    int n = 9;
    for (int i = 0; args[i] && n < 63; i++)
        argv[n++] = args[i];
    argv[n] = NULL;
    if (pipe(fds) != 0)
        return -1;
    pid_t pid = fork();
    if (pid == 0) {
        dup2(fds[1], 1);
        close(fds[0]);
        close(fds[1]);
        execvp("ffmpeg", (char *const *)argv);
        _exit(127);
    }
    close(fds[1]);
    FILE *progress = fdopen(fds[0], "r");
    char line[256];
    while (fgets(line, sizeof line, progress)) {
        long long us;
        if (callback && duration > 0 && sscanf(line, "out_time_us=%lld", &us) == 1) {
            javsaudio_transcode_status s = { STEP_PROCESSING, (int)(us / 1e4 / duration) };
            s.percentage = s.percentage < 0 ? 0 : s.percentage > 100 ? 100 : s.percentage;
            callback(&s);
        }
    }
    fclose(progress);
    int status;
    waitpid(pid, &status, 0);
    return WIFEXITED(status) ? WEXITSTATUS(status) : -1;
}

static int transcode(const char *input, const char *output, const char **args, transcode_callback callback)
{
    struct stat st;
    javsaudio_transcode_status s = { STEP_INIT, 0 };
    if (!input || stat(input, &st) != 0)
        return TR_INPUT_FILE_ERROR;
    if (!output || !*output)
        return TR_OUTPUT_FILE_ERROR;
    if (callback)
        callback(&s);
    const char *all[16];
    int n = 0;
    for (; args[n]; n++)
        all[n] = args[n];
    all[n++] = output;
    all[n] = NULL;
    if (run_ffmpeg(input, all, file_duration(input), callback) != 0)
        return TR_WRITE_ERROR;
    s.status_code = STEP_COMPLETED;
    s.percentage = 100;
    if (callback)
        callback(&s);
    return TR_OK;
}

int javsaudio_transcode_ogg_to_aac(const char *in, const char *out, transcode_callback cb) { const char *a[] = { "-vn", "-c:a", "aac", "-f", "mp4", NULL }; return transcode(in, out, a, cb); }
int javsaudio_transcode_ogg_to_ogg(const char *in, const char *out, transcode_callback cb) { const char *a[] = { "-vn", "-ac", "2", "-c:a", "libvorbis", "-f", "ogg", NULL }; return transcode(in, out, a, cb); }
int javsaudio_transcode_wma_to_ogg(const char *in, const char *out, transcode_callback cb) { const char *a[] = { "-vn", "-c:a", "libvorbis", "-f", "ogg", NULL }; return transcode(in, out, a, cb); }
int javsaudio_transcode_ogg_to_wma(const char *in, const char *out, transcode_callback cb) { const char *a[] = { "-vn", "-c:a", "wmav2", "-f", "asf", NULL }; return transcode(in, out, a, cb); }

int javsaudio_wmv_cut(const char *in, const char *out, double start, double end, double *output_start, cut_progress progress, void *context)
{
    char from[32], length[32];
    struct stat st;
    if (!in || stat(in, &st) != 0 || end <= start)
        return -1;
    snprintf(from, sizeof from, "%.3f", start);
    snprintf(length, sizeof length, "%.3f", end - start);
    const char *a[] = { "-ss", from, "-t", length, "-c", "copy", "-f", "asf", out, NULL };
    int rc = run_ffmpeg(in, a, 0, NULL);
    *output_start = start;
    if (progress)
        progress(100, context);
    return rc == 0 ? 0 : -1;
}

/* ---- Vorbis comments ---- */

#define MAX_COMMENTS 64

typedef struct { char *filename; char *comments[MAX_COMMENTS]; int count; } metaeditor_t;

metaeditor_t *javsaudio_metaeditor_vorbis_open(const char *filename)
{
    SF_INFO info = { 0 };
    SNDFILE *file = sf_open(filename, SFM_READ, &info);
    if (!file)
        return NULL;
    sf_close(file);
    if ((info.format & SF_FORMAT_TYPEMASK) != SF_FORMAT_OGG)
        return NULL;
    metaeditor_t *m = calloc(1, sizeof *m);
    m->filename = strdup(filename);
    return m;
}

void javsaudio_metaeditor_add_comment(metaeditor_t *m, const char *type, const char *comment)
{
    if (!m || m->count == MAX_COMMENTS || !type)
        return;
    size_t size = strlen(type) + strlen(comment ? comment : "") + 2;
    m->comments[m->count] = malloc(size);
    snprintf(m->comments[m->count++], size, "%s=%s", type, comment ? comment : "");
}

/* Writes the file with the comments added, copying the audio; gives the file's size. */
int javsaudio_metaeditor_write(metaeditor_t *m, const char *output)
{
    const char *args[2 * MAX_COMMENTS + 8];
    int n = 0;
    struct stat st;
    if (!m || !output || strcmp(m->filename, output) == 0)
        return -1;
    args[n++] = "-map_metadata";
    args[n++] = "0";
    for (int i = 0; i < m->count; i++) {
        args[n++] = "-metadata";
        args[n++] = m->comments[i];
    }
    args[n++] = "-c";
    args[n++] = "copy";
    args[n++] = output;
    args[n] = NULL;
    if (run_ffmpeg(m->filename, args, 0, NULL) != 0 || stat(output, &st) != 0)
        return -1;
    return (int)st.st_size;
}

void javsaudio_metaeditor_close(metaeditor_t *m)
{
    if (!m)
        return;
    for (int i = 0; i < m->count; i++)
        free(m->comments[i]);
    free(m->filename);
    free(m);
}
