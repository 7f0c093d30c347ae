/*
 * Stand-in for the FTDI D2XX driver (libftd2xx.so) and the BrisaZo devices behind it; a device is
 * not rebuilt, only stood in for. It exports the FT_* calls that BrisaZo.FTDI's Native.cs declares.
 *
 * The plugged-in devices come from the text file named by BRISAZO_FTD2XX_DEVICES, read again at
 * every FT_CreateDeviceInfoList, one line each (see devices.txt):
 *   serial | USB description | factory type | firmware revision | pubkey number | radio region
 *          | state (app, bootloader, transfer) | firmware revision after an update
 * Each device keeps its settings for the life of the process. It answers the framed requests
 * (type, length, payload, XOR checksum) that BrisaZoDevice, BrisaZoReceiver and BrisaZoButtonBox
 * send; a write is stored and acknowledged with AC 00, a frame with a bad checksum or an unknown
 * type gets no reply. After AB (start firmware update) it is a YModem receiver until the batch
 * ends, then it runs the firmware revision that its line gives for after an update and sends the
 * ack frame AC 00. Two CAN bytes abort a transfer. With BRISAZO_FTD2XX_TRACE set, every byte in
 * and out is written to stderr.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

typedef uint32_t DWORD;
typedef int FT_STATUS;
enum { FT_OK = 0, FT_INVALID_HANDLE, FT_DEVICE_NOT_FOUND, FT_DEVICE_NOT_OPENED, FT_IO_ERROR };

enum { RECEIVER = 1, BOX_2T = 2, BOX_5T = 3 };
enum { MODE_APP, MODE_BOOTLOADER, MODE_YMODEM };
enum { YM_HEADER, YM_DATA };
enum { SOH = 0x01, STX = 0x02, EOT = 0x04, ACK = 0x06, NAK = 0x15, CAN = 0x18, YM_C = 0x43 };

#define MAX_DEVICES 16
#define QUEUE_SIZE 4096
#define INPUT_SIZE 2048

typedef struct {
    char serial[16], description[64];
    int present, open, factory_type, mode, region;
    uint8_t firmware_revision, revision_after_update, pubkey;
    uint8_t user_type, channel, net_id[3], mac_id[3], tiers[5], buttons[5], actions[5][5];
    char article[41];
    uint32_t read_timeout_ms;
    uint8_t out[QUEUE_SIZE]; size_t out_len;
    uint8_t in[INPUT_SIZE]; size_t in_len;
    int ym_state, ym_block, can_count;
} device_t;

static device_t devices[MAX_DEVICES];
static int device_count;
static int listed[MAX_DEVICES], listed_count;

static int tracing(void) { return getenv("BRISAZO_FTD2XX_TRACE") != NULL; }

static void trace(device_t *d, const char *dir, const uint8_t *buf, size_t n)
{
    if (!tracing() || n == 0) return;
    fprintf(stderr, "[ftd2xx %s] %s", d->serial, dir);
    for (size_t i = 0; i < n && i < 40; i++) fprintf(stderr, " %02X", buf[i]);
    fprintf(stderr, n > 40 ? " ... (%zu bytes)\n" : "\n", n);
}

static int buttons_of(device_t *d) { return d->factory_type == BOX_5T ? 5 : d->factory_type == BOX_2T ? 2 : 0; }

static void factory_defaults(device_t *d)
{
    static const uint8_t colours[5] = { 1, 2, 3, 4, 7 };
    d->user_type = d->factory_type == RECEIVER ? 1 : d->factory_type == BOX_2T ? 2 : 3;
    d->channel = 0;
    memset(d->net_id, 0xFF, 3);
    for (int i = 0; i < 5; i++) {
        d->tiers[i] = (uint8_t)i;
        d->buttons[i] = (uint8_t)(colours[i] << 4);
        memset(d->actions[i], 0, 5);
    }
}

static char *trim(char *s)
{
    while (*s == ' ' || *s == '\t') s++;
    char *e = s + strlen(s);
    while (e > s && (e[-1] == ' ' || e[-1] == '\t' || e[-1] == '\n' || e[-1] == '\r')) *--e = 0;
    return s;
}

static device_t *find(const char *serial)
{
    for (int i = 0; i < device_count; i++)
        if (strcmp(devices[i].serial, serial) == 0) return &devices[i];
    return NULL;
}

/* Reads the device file; a device seen for the first time takes its start values from its line. */
static void load_devices(void)
{
    listed_count = 0;
    for (int i = 0; i < device_count; i++) devices[i].present = 0;
    const char *path = getenv("BRISAZO_FTD2XX_DEVICES");
    FILE *f = path ? fopen(path, "r") : NULL;
    if (!f) return;
    char line[512];
    while (fgets(line, sizeof line, f) && listed_count < MAX_DEVICES) {
        char *field[8];
        int n = 0;
        char *p = trim(line);
        if (*p == '#' || *p == 0) continue;
        for (char *tok = strtok(p, "|"); tok && n < 8; tok = strtok(NULL, "|")) field[n++] = trim(tok);
        if (n < 8) continue;
        device_t *d = find(field[0]);
        if (!d && device_count < MAX_DEVICES) {
            d = &devices[device_count++];
            memset(d, 0, sizeof *d);
            snprintf(d->serial, sizeof d->serial, "%s", field[0]);
            snprintf(d->description, sizeof d->description, "%s", field[1]);
            d->factory_type = atoi(field[2]);
            d->firmware_revision = (uint8_t)atoi(field[3]);
            d->pubkey = (uint8_t)atoi(field[4]);
            d->region = atoi(field[5]);
            d->mode = strcmp(field[6], "bootloader") == 0 ? MODE_BOOTLOADER : strcmp(field[6], "transfer") == 0 ? MODE_YMODEM : MODE_APP;
            d->ym_state = YM_HEADER;
            d->revision_after_update = (uint8_t)atoi(field[7]);
            uint32_t h = 2166136261u;
            for (const char *s = d->serial; *s; s++) h = (h ^ (uint8_t)*s) * 16777619u;
            d->mac_id[0] = (uint8_t)(h >> 16); d->mac_id[1] = (uint8_t)(h >> 8); d->mac_id[2] = (uint8_t)h;
            snprintf(d->article, sizeof d->article, "BZ-%s-0001", d->factory_type == RECEIVER ? "RX" : d->factory_type == BOX_2T ? "2T" : "5T");
            factory_defaults(d);
        }
        if (d) { d->present = 1; listed[listed_count++] = (int)(d - devices); }
    }
    fclose(f);
}

static void queue(device_t *d, const uint8_t *buf, size_t n)
{
    if (d->out_len + n > QUEUE_SIZE) return;
    memcpy(d->out + d->out_len, buf, n);
    d->out_len += n;
}

static void queue_byte(device_t *d, uint8_t b) { queue(d, &b, 1); }

static void reply(device_t *d, uint8_t type, const uint8_t *payload, uint8_t len)
{
    uint8_t frame[260];
    frame[0] = type; frame[1] = len;
    memcpy(frame + 2, payload, len);
    uint8_t x = 0;
    for (int i = 0; i < len + 2; i++) x ^= frame[i];
    frame[len + 2] = x;
    queue(d, frame, len + 3u);
}

static void ack(device_t *d, int ok) { uint8_t v = ok ? 0 : 1; reply(d, 0xAC, &v, 1); }

static uint16_t crc16_xmodem(const uint8_t *p, size_t n)
{
    uint16_t crc = 0;
    while (n--) {
        crc ^= (uint16_t)(*p++ << 8);
        for (int b = 0; b < 8; b++) crc = (crc & 0x8000) ? (uint16_t)((crc << 1) ^ 0x1021) : (uint16_t)(crc << 1);
    }
    return crc;
}

static void handle_frame(device_t *d, uint8_t type, const uint8_t *p, uint8_t len)
{
    int nb = buttons_of(d);
    uint8_t r[64];
    switch (type) {
    case 0xA0: {
        uint8_t flags = 0x02; /* production test passed */
        if (d->mode == MODE_APP) flags |= 0x04; else flags |= 0x08; /* bootloader: firmware required */
        uint8_t info[8] = { (uint8_t)d->factory_type, d->user_type, (uint8_t)d->region, 1, 1, d->firmware_revision, d->pubkey, flags };
        reply(d, 0xA1, info, 8);
        break;
    }
    case 0xA2: reply(d, 0xA3, &d->user_type, 1); break;
    case 0xA3: if (len == 1) d->user_type = p[0]; ack(d, len == 1); break;
    case 0xA4: reply(d, 0xA5, (const uint8_t *)d->article, (uint8_t)strlen(d->article)); break;
    case 0xA5: if (len <= 40) { memcpy(d->article, p, len); d->article[len] = 0; } ack(d, len <= 40); break;
    case 0xA8: reply(d, 0xA9, d->mac_id, 3); break;
    case 0xAA: if (len == 1 && p[0] == 0xF0) factory_defaults(d); ack(d, len == 1 && p[0] == 0xF0); break;
    case 0xAB:
        ack(d, 1);
        d->mode = MODE_YMODEM; d->ym_state = YM_HEADER; d->can_count = 0;
        queue_byte(d, YM_C);
        break;
    case 0xB0: reply(d, 0xB1, &d->channel, 1); break;
    case 0xB1: if (len == 1) d->channel = p[0]; ack(d, len == 1); break;
    case 0xB2: reply(d, 0xB3, d->net_id, 3); break;
    case 0xB3: if (len == 3) memcpy(d->net_id, p, 3); ack(d, len == 3); break;
    case 0x14: if (d->factory_type == RECEIVER) reply(d, 0x15, d->tiers, 5); break;
    case 0x15:
        if (d->factory_type != RECEIVER) break;
        if (len == 5) for (int i = 0; i < 5; i++) d->tiers[i] = p[i] & 0x7F;
        ack(d, len == 5);
        break;
    case 0x20: if (nb) reply(d, 0x21, d->buttons, (uint8_t)nb); break;
    case 0x21:
        if (!nb) break;
        if (len == nb) for (int i = 0; i < nb; i++) d->buttons[i] = p[i] & 0x7F;
        ack(d, len == nb);
        break;
    case 0x22:
        if (!nb || len != 1 || p[0] >= nb) break;
        r[0] = p[0]; memcpy(r + 1, d->actions[p[0]], 5);
        reply(d, 0x23, r, 6);
        break;
    case 0x23:
        if (!nb) break;
        if (len == 6 && p[0] < nb) memcpy(d->actions[p[0]], p + 1, 5);
        ack(d, len == 6 && p[0] < nb);
        break;
    default: break; /* unknown type: no reply */
    }
}

/* Frames: type, length, payload, XOR checksum. A bad checksum drops the frame unanswered. */
static void process_frames(device_t *d)
{
    while (d->mode != MODE_YMODEM && d->in_len >= 2 && d->in_len >= (size_t)d->in[1] + 3) {
        size_t n = (size_t)d->in[1] + 3;
        uint8_t x = 0;
        for (size_t i = 0; i < n - 1; i++) x ^= d->in[i];
        if (x == d->in[n - 1]) handle_frame(d, d->in[0], d->in + 2, d->in[1]);
        memmove(d->in, d->in + n, d->in_len - n);
        d->in_len -= n;
    }
}

/* The device's side of a YModem batch; returns when it needs more bytes. */
static void process_ymodem(device_t *d)
{
    while (d->mode == MODE_YMODEM && d->in_len > 0) {
        uint8_t c = d->in[0];
        size_t used = 1;
        if (c == CAN) {
            if (++d->can_count == 2) { d->mode = MODE_BOOTLOADER; d->in_len = 0; return; }
        } else {
            d->can_count = 0;
            if (c == EOT && d->ym_state == YM_DATA) {
                queue_byte(d, ACK); queue_byte(d, YM_C);
                d->ym_state = YM_HEADER;
            } else if (c == SOH || c == STX) {
                size_t size = c == SOH ? 128 : 1024;
                if (d->in_len < size + 5) return;
                used = size + 5;
                const uint8_t *b = d->in;
                uint16_t crc = (uint16_t)(b[size + 3] << 8 | b[size + 4]);
                if ((uint8_t)(b[1] + b[2]) != 0xFF || crc16_xmodem(b + 3, size) != crc) {
                    queue_byte(d, NAK);
                } else if (d->ym_state == YM_HEADER && b[1] == 0) {
                    queue_byte(d, ACK);
                    if (b[3] == 0) { /* empty name: end of the batch, the new firmware runs */
                        d->mode = MODE_APP;
                        d->firmware_revision = d->revision_after_update;
                        ack(d, 1);
                    } else {
                        queue_byte(d, YM_C);
                        d->ym_state = YM_DATA; d->ym_block = 1;
                    }
                } else if (d->ym_state == YM_DATA && b[1] == (uint8_t)d->ym_block) {
                    queue_byte(d, ACK); d->ym_block++;
                } else if (d->ym_state == YM_DATA && b[1] == (uint8_t)(d->ym_block - 1)) {
                    queue_byte(d, ACK); /* a repeated block */
                } else {
                    queue_byte(d, NAK);
                }
            }
        }
        memmove(d->in, d->in + used, d->in_len - used);
        d->in_len -= used;
    }
}

static device_t *from_handle(void *handle)
{
    for (int i = 0; i < device_count; i++)
        if (handle == &devices[i] && devices[i].open) return &devices[i];
    return NULL;
}

FT_STATUS FT_CreateDeviceInfoList(DWORD *numDevs)
{
    load_devices();
    *numDevs = (DWORD)listed_count;
    return FT_OK;
}

FT_STATUS FT_GetDeviceInfoDetail(int index, DWORD *flags, DWORD *type, DWORD *id, DWORD *locId,
                                 char *serial, char *description, void **handle)
{
    if (index < 0 || index >= listed_count) return FT_DEVICE_NOT_FOUND;
    device_t *d = &devices[listed[index]];
    *flags = d->open ? 1 : 0; *type = 8; *id = 0x04036001; *locId = (DWORD)(index + 1);
    strcpy(serial, d->serial);
    strcpy(description, d->description);
    *handle = d->open ? d : NULL;
    return FT_OK;
}

FT_STATUS FT_OpenEx(const char *serial, DWORD how, void **handle)
{
    load_devices();
    device_t *d = find(serial);
    if (!d || !d->present) return FT_DEVICE_NOT_FOUND;
    if (d->open) return FT_DEVICE_NOT_OPENED;
    d->open = 1; d->read_timeout_ms = 1000;
    *handle = d;
    return FT_OK;
}

FT_STATUS FT_Close(void *handle)
{
    device_t *d = from_handle(handle);
    if (!d) return FT_INVALID_HANDLE;
    d->open = 0;
    return FT_OK;
}

FT_STATUS FT_SetTimeouts(void *handle, DWORD readTimeout, DWORD writeTimeout)
{
    device_t *d = from_handle(handle);
    if (!d) return FT_INVALID_HANDLE;
    d->read_timeout_ms = readTimeout;
    return FT_OK;
}

FT_STATUS FT_SetBaudRate(void *handle, DWORD baudRate) { return from_handle(handle) ? FT_OK : FT_INVALID_HANDLE; }

FT_STATUS FT_SetDataCharacteristics(void *handle, uint8_t wordLength, uint8_t stopBits, uint8_t parity)
{
    return from_handle(handle) ? FT_OK : FT_INVALID_HANDLE;
}

FT_STATUS FT_SetFlowControl(void *handle, uint8_t flowControl, uint8_t xon, uint8_t xoff)
{
    return from_handle(handle) ? FT_OK : FT_INVALID_HANDLE;
}

FT_STATUS FT_Purge(void *handle, DWORD mask)
{
    device_t *d = from_handle(handle);
    if (!d) return FT_INVALID_HANDLE;
    if (mask & 1) d->out_len = 0;
    return FT_OK;
}

FT_STATUS FT_Write(void *handle, const uint8_t *buffer, DWORD toWrite, DWORD *written)
{
    device_t *d = from_handle(handle);
    if (!d) return FT_INVALID_HANDLE;
    trace(d, "host>", buffer, toWrite);
    size_t n = toWrite < INPUT_SIZE - d->in_len ? toWrite : INPUT_SIZE - d->in_len;
    memcpy(d->in + d->in_len, buffer, n);
    d->in_len += n;
    size_t before = d->out_len;
    process_frames(d);
    process_ymodem(d);
    process_frames(d);
    trace(d, "<dev ", d->out + before, d->out_len - before);
    *written = toWrite;
    return FT_OK;
}

/* Returns what is queued; with less than asked for, it first waits out the read timeout. */
FT_STATUS FT_Read(void *handle, uint8_t *buffer, DWORD toRead, DWORD *returned)
{
    device_t *d = from_handle(handle);
    if (!d) return FT_INVALID_HANDLE;
    if (d->out_len < toRead) usleep(d->read_timeout_ms * 1000u);
    /* A YModem receiver waiting for a header block keeps asking for it with C. */
    if (d->out_len == 0 && d->mode == MODE_YMODEM && d->ym_state == YM_HEADER) queue_byte(d, YM_C);
    size_t n = d->out_len < toRead ? d->out_len : toRead;
    memcpy(buffer, d->out, n);
    memmove(d->out, d->out + n, d->out_len - n);
    d->out_len -= n;
    *returned = (DWORD)n;
    return FT_OK;
}

FT_STATUS FT_GetStatus(void *handle, DWORD *rx, DWORD *tx, DWORD *events)
{
    device_t *d = from_handle(handle);
    if (!d) return FT_INVALID_HANDLE;
    *rx = (DWORD)d->out_len; *tx = 0; *events = 0;
    return FT_OK;
}
