/*
 * Stand-in for the Windows print spooler (winspool.Drv), the printer maker's read-back DLL
 * (Sk1_Api_dll.dll) and the printer itself, so that the suite's code runs under Mono on Linux.
 * It exports the entry points that DllWrapper.cs declares; each program's .config maps both
 * DLL names to this library with <dllmap>.
 *
 * Printers are folders: $PRINTER_STUB_DIR (default ./printers) holds one folder per queue.
 * A queue's state is what its folder holds, each file optional:
 *   port         port name (text)
 *   driver       driver name (text)
 *   status       queue status (number; 0x1 paused)
 *   attributes   queue attributes (number; 0x400 offline)
 *   port_status  "status severity" stored by SetPort level 3
 *   replies      reply table: one "<command hex> <reply hex>" a line
 *   received.bin what the printer took (appended)
 *   reply.bin    replies queued for ReadRawData
 *   jobs/<id>    a pending job: document name, datatype and status lines, then its bytes
 * A document ended while the queue is offline or paused stays a pending job; otherwise the
 * printer takes it: its bytes are appended to received.bin, and for every command of the reply
 * table that the bytes hold, that command's reply is queued.
 */
#include <dirent.h>
#include <errno.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

typedef int BOOL;
typedef uint32_t DWORD;

#define ERROR_INVALID_HANDLE 6
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_INVALID_PRINTER_NAME 1801
#define PRINTER_ATTRIBUTE_WORK_OFFLINE 0x400
#define PRINTER_STATUS_PAUSED 0x1

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

typedef struct {
    char dir[1024];
    char name[256];
    char doc_name[256];
    char datatype[64];
    unsigned char *data;
    size_t size;
    int in_doc;
} PRINTER;

static void queue_dir(char *out, size_t n, const char *name)
{
    const char *root = getenv("PRINTER_STUB_DIR");
    snprintf(out, n, "%s/%s", root && *root ? root : "printers", name);
}

static unsigned char *read_file(const char *path, size_t *size)
{
    FILE *f = fopen(path, "rb");
    unsigned char *buf;
    long len;
    *size = 0;
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    len = ftell(f);
    fseek(f, 0, SEEK_SET);
    buf = malloc(len + 1);
    *size = fread(buf, 1, len, f);
    buf[*size] = 0;
    fclose(f);
    return buf;
}

static void write_file(const char *path, const void *data, size_t size, const char *mode)
{
    FILE *f = fopen(path, mode);
    if (!f) return;
    fwrite(data, 1, size, f);
    fclose(f);
}

static void state_path(char *out, size_t n, const char *dir, const char *file)
{
    snprintf(out, n, "%s/%s", dir, file);
}

static DWORD read_number(const char *dir, const char *file)
{
    char path[1100];
    size_t size;
    unsigned char *text;
    DWORD v = 0;
    state_path(path, sizeof path, dir, file);
    text = read_file(path, &size);
    if (text) {
        v = (DWORD)strtoul((char *)text, NULL, 0);
        free(text);
    }
    return v;
}

static void write_number(const char *dir, const char *file, DWORD v)
{
    char path[1100], text[32];
    state_path(path, sizeof path, dir, file);
    snprintf(text, sizeof text, "0x%X\n", v);
    write_file(path, text, strlen(text), "wb");
}

/* A text state file, first line only; "" when absent. */
static void read_text(const char *dir, const char *file, char *out, size_t n)
{
    char path[1100];
    size_t size;
    unsigned char *text;
    state_path(path, sizeof path, dir, file);
    out[0] = 0;
    text = read_file(path, &size);
    if (!text) return;
    text[strcspn((char *)text, "\r\n")] = 0;
    snprintf(out, n, "%s", text);
    free(text);
}

static int hex_value(int c)
{
    if (c >= '0' && c <= '9') return c - '0';
    if (c >= 'a' && c <= 'f') return c - 'a' + 10;
    if (c >= 'A' && c <= 'F') return c - 'A' + 10;
    return -1;
}

/* Decodes hex digits from *p up to white space or the line's end. */
static size_t parse_hex(const char **p, unsigned char *out, size_t max)
{
    size_t n = 0;
    while (**p == ' ' || **p == '\t') (*p)++;
    while (hex_value((*p)[0]) >= 0 && hex_value((*p)[1]) >= 0 && n < max) {
        out[n++] = (unsigned char)(hex_value((*p)[0]) * 16 + hex_value((*p)[1]));
        *p += 2;
    }
    while (**p && **p != ' ' && **p != '\t' && **p != '\n') (*p)++;
    return n;
}

static int contains(const unsigned char *data, size_t size, const unsigned char *cmd, size_t len)
{
    size_t i;
    if (len == 0 || len > size) return 0;
    for (i = 0; i + len <= size; i++)
        if (memcmp(data + i, cmd, len) == 0) return 1;
    return 0;
}

/* The printer takes a document: it prints it and answers the commands it holds. */
static void printer_take(const char *dir, const unsigned char *data, size_t size)
{
    char path[1100];
    size_t table_size;
    unsigned char *table, cmd[512], reply[4096];
    const char *p;
    state_path(path, sizeof path, dir, "received.bin");
    write_file(path, data, size, "ab");
    state_path(path, sizeof path, dir, "replies");
    table = read_file(path, &table_size);
    if (!table) return;
    for (p = (const char *)table; *p; ) {
        size_t cmd_len = parse_hex(&p, cmd, sizeof cmd);
        size_t reply_len = parse_hex(&p, reply, sizeof reply);
        if (contains(data, size, cmd, cmd_len)) {
            state_path(path, sizeof path, dir, "reply.bin");
            write_file(path, reply, reply_len, "ab");
        }
        p += strcspn(p, "\n");
        if (*p) p++;
    }
    free(table);
}

static int is_dir(const char *path)
{
    struct stat st;
    return stat(path, &st) == 0 && S_ISDIR(st.st_mode);
}

/* ---------------------------------------------------------------- jobs */

typedef struct {
    DWORD id, status;
    char doc[256], datatype[64];
} JOB;

static int job_compare(const void *a, const void *b)
{
    DWORD x = ((const JOB *)a)->id, y = ((const JOB *)b)->id;
    return x < y ? -1 : x > y;
}

/* Lists the pending jobs in id order; the caller frees the list. */
static JOB *list_jobs(const char *dir, DWORD *count)
{
    char path[1100], file[1400];
    DIR *d;
    struct dirent *e;
    JOB *jobs = NULL;
    *count = 0;
    state_path(path, sizeof path, dir, "jobs");
    d = opendir(path);
    if (!d) return NULL;
    while ((e = readdir(d)) != NULL) {
        size_t size;
        unsigned char *text;
        char *line;
        JOB job;
        if (e->d_name[0] < '0' || e->d_name[0] > '9') continue;
        snprintf(file, sizeof file, "%s/%s", path, e->d_name);
        text = read_file(file, &size);
        if (!text) continue;
        memset(&job, 0, sizeof job);
        job.id = (DWORD)strtoul(e->d_name, NULL, 10);
        line = strtok((char *)text, "\n");
        if (line) snprintf(job.doc, sizeof job.doc, "%s", line);
        line = strtok(NULL, "\n");
        if (line) snprintf(job.datatype, sizeof job.datatype, "%s", line);
        line = strtok(NULL, "\n");
        if (line) job.status = (DWORD)strtoul(line, NULL, 0);
        free(text);
        jobs = realloc(jobs, (*count + 1) * sizeof(JOB));
        jobs[(*count)++] = job;
    }
    closedir(d);
    qsort(jobs, *count, sizeof(JOB), job_compare);
    return jobs;
}

static void job_path(char *out, size_t n, const char *dir, DWORD id)
{
    snprintf(out, n, "%s/jobs/%u", dir, id);
}

static DWORD next_job_id(const char *dir)
{
    DWORD id = read_number(dir, "next_job") + 1;
    write_number(dir, "next_job", id);
    return id;
}

static void add_job(PRINTER *p)
{
    char path[1100], head[400];
    DWORD id = next_job_id(p->dir);
    state_path(path, sizeof path, p->dir, "jobs");
    mkdir(path, 0755);
    job_path(path, sizeof path, p->dir, id);
    snprintf(head, sizeof head, "%s\n%s\n0x0\n", p->doc_name, p->datatype);
    write_file(path, head, strlen(head), "wb");
    write_file(path, p->data, p->size, "ab");
}

/* ---------------------------------------------------------------- winspool */

BOOL OpenPrinterA(const char *name, void **handle, void *defaults)
{
    PRINTER *p;
    (void)defaults;
    *handle = NULL;
    if (!name || strlen(name) >= sizeof p->name) {
        errno = ERROR_INVALID_PRINTER_NAME;
        return 0;
    }
    p = calloc(1, sizeof(PRINTER));
    queue_dir(p->dir, sizeof p->dir, name);
    if (!is_dir(p->dir)) {
        free(p);
        errno = ERROR_INVALID_PRINTER_NAME;
        return 0;
    }
    snprintf(p->name, sizeof p->name, "%s", name);
    *handle = p;
    return 1;
}

BOOL ClosePrinter(void *handle)
{
    PRINTER *p = handle;
    if (!p) return 0;
    free(p->data);
    free(p);
    return 1;
}

typedef struct {
    char *pDocName;
    char *pOutputFile;
    char *pDatatype;
} DOC_INFO_1A;

DWORD StartDocPrinterA(void *handle, DWORD level, DOC_INFO_1A *info)
{
    PRINTER *p = handle;
    (void)level;
    if (!p) return 0;
    snprintf(p->doc_name, sizeof p->doc_name, "%s", info && info->pDocName ? info->pDocName : "");
    snprintf(p->datatype, sizeof p->datatype, "%s", info && info->pDatatype ? info->pDatatype : "RAW");
    free(p->data);
    p->data = NULL;
    p->size = 0;
    p->in_doc = 1;
    return 1;
}

BOOL StartPagePrinter(void *handle) { return handle != NULL; }

BOOL EndPagePrinter(void *handle) { return handle != NULL; }

BOOL WritePrinter(void *handle, const void *bytes, DWORD count, DWORD *written)
{
    PRINTER *p = handle;
    if (written) *written = 0;
    if (!p || !p->in_doc) return 0;
    p->data = realloc(p->data, p->size + count + 1);
    memcpy(p->data + p->size, bytes, count);
    p->size += count;
    if (written) *written = count;
    return 1;
}

BOOL EndDocPrinter(void *handle)
{
    PRINTER *p = handle;
    if (!p || !p->in_doc) return 0;
    pthread_mutex_lock(&lock);
    if ((read_number(p->dir, "attributes") & PRINTER_ATTRIBUTE_WORK_OFFLINE) ||
        (read_number(p->dir, "status") & PRINTER_STATUS_PAUSED))
        add_job(p);
    else
        printer_take(p->dir, p->data, p->size);
    pthread_mutex_unlock(&lock);
    p->in_doc = 0;
    return 1;
}

typedef struct {
    char *pServerName, *pPrinterName, *pShareName, *pPortName, *pDriverName, *pComment, *pLocation;
    void *pDevMode;
    char *pSepFile, *pPrintProcessor, *pDatatype, *pParameters;
    void *pSecurityDescriptor;
    DWORD Attributes, Priority, DefaultPriority, StartTime, UntilTime, Status, cJobs, AveragePPM;
} PRINTER_INFO_2A;

/* Copies s into the string area at *next and returns where it went. */
static char *put_string(char **next, const char *s)
{
    char *at = *next;
    strcpy(at, s);
    *next += strlen(s) + 1;
    return at;
}

BOOL GetPrinterA(void *handle, DWORD level, unsigned char *buf, DWORD size, DWORD *needed)
{
    PRINTER *p = handle;
    char port[256], driver[256];
    PRINTER_INFO_2A *info = (PRINTER_INFO_2A *)buf;
    char *next;
    DWORD jobs;
    if (!p || level != 2) {
        errno = ERROR_INVALID_HANDLE;
        return 0;
    }
    read_text(p->dir, "port", port, sizeof port);
    read_text(p->dir, "driver", driver, sizeof driver);
    if (!driver[0]) strcpy(driver, "Stand-in printer driver");
    *needed = sizeof(PRINTER_INFO_2A) + strlen(p->name) + strlen(port) + strlen(driver) + strlen("RAW") + 5;
    if (!buf || size < *needed) {
        errno = ERROR_INSUFFICIENT_BUFFER;
        return 0;
    }
    memset(info, 0, sizeof *info);
    next = (char *)buf + sizeof *info;
    info->pServerName = put_string(&next, "");
    info->pPrinterName = put_string(&next, p->name);
    info->pPortName = put_string(&next, port);
    info->pDriverName = put_string(&next, driver);
    info->pDatatype = put_string(&next, "RAW");
    pthread_mutex_lock(&lock);
    info->Attributes = read_number(p->dir, "attributes");
    info->Status = read_number(p->dir, "status");
    free(list_jobs(p->dir, &jobs));
    pthread_mutex_unlock(&lock);
    info->cJobs = jobs;
    return 1;
}

#define PRINTER_CONTROL_PURGE 3
#define PRINTER_CONTROL_SET_STATUS 4

BOOL SetPrinterA(void *handle, DWORD level, void *info, DWORD command)
{
    PRINTER *p = handle;
    char path[1100];
    DWORD count, i;
    JOB *jobs;
    if (!p || level != 0) return 0;
    pthread_mutex_lock(&lock);
    if (command == PRINTER_CONTROL_SET_STATUS) {
        write_number(p->dir, "status", (DWORD)(uintptr_t)info);
    } else if (command == PRINTER_CONTROL_PURGE) {
        jobs = list_jobs(p->dir, &count);
        for (i = 0; i < count; i++) {
            job_path(path, sizeof path, p->dir, jobs[i].id);
            unlink(path);
        }
        free(jobs);
    }
    pthread_mutex_unlock(&lock);
    return 1;
}

#define JOB_CONTROL_DELETE 5

BOOL SetJobA(void *handle, DWORD id, DWORD level, void *job, DWORD command)
{
    PRINTER *p = handle;
    char path[1100];
    (void)level;
    (void)job;
    if (!p) return 0;
    if (command != JOB_CONTROL_DELETE) return 1;
    job_path(path, sizeof path, p->dir, id);
    return unlink(path) == 0;
}

typedef struct {
    uint16_t wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
} SYSTEMTIME;

typedef struct {
    DWORD JobId;
    void *pPrinterName, *pMachineName, *pUserName, *pDocument, *pDatatype, *pStatus;
    DWORD Status, Priority, Position, TotalPages, PagesPrinted;
    SYSTEMTIME Submitted;
} JOB_INFO_1;

/* Writes s at *next, as UTF-8 or as UTF-16 (wide), and returns where it went. */
static void *put_job_string(unsigned char **next, const char *s, int wide)
{
    unsigned char *at = *next;
    const unsigned char *u = (const unsigned char *)s;
    if (!wide) {
        strcpy((char *)at, s);
        *next += strlen(s) + 1;
        return at;
    }
    while (*u) {
        uint32_t c = *u++;
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (more) c &= 0x3F >> more;
        while (more-- > 0 && *u) c = (c << 6) | (*u++ & 0x3F);
        if (c >= 0x10000) {
            c -= 0x10000;
            uint16_t hi = (uint16_t)(0xD800 + (c >> 10)), lo = (uint16_t)(0xDC00 + (c & 0x3FF));
            memcpy(*next, &hi, 2);
            memcpy(*next + 2, &lo, 2);
            *next += 4;
        } else {
            uint16_t w = (uint16_t)c;
            memcpy(*next, &w, 2);
            *next += 2;
        }
    }
    memset(*next, 0, 2);
    *next += 2;
    return at;
}

static BOOL enum_jobs(void *handle, DWORD first, DWORD count, DWORD level, unsigned char *buf, DWORD size,
                      DWORD *needed, DWORD *returned, int wide)
{
    PRINTER *p = handle;
    DWORD total, i, n = 0, need;
    JOB *jobs;
    unsigned char *next;
    *needed = *returned = 0;
    if (!p || level != 1) {
        errno = ERROR_INVALID_HANDLE;
        return 0;
    }
    pthread_mutex_lock(&lock);
    jobs = list_jobs(p->dir, &total);
    pthread_mutex_unlock(&lock);
    if (first < total) n = total - first < count ? total - first : count;
    need = n * sizeof(JOB_INFO_1);
    for (i = 0; i < n; i++) {
        const JOB *j = &jobs[first + i];
        need += (strlen(p->name) + strlen(j->doc) + strlen(j->datatype) + 3) * (wide ? 4 : 1) + 8;
    }
    *needed = need;
    if (size < need) {
        free(jobs);
        errno = ERROR_INSUFFICIENT_BUFFER;
        return 0;
    }
    next = buf + n * sizeof(JOB_INFO_1);
    for (i = 0; i < n; i++) {
        const JOB *j = &jobs[first + i];
        JOB_INFO_1 *info = (JOB_INFO_1 *)buf + i;
        memset(info, 0, sizeof *info);
        info->JobId = j->id;
        info->pPrinterName = put_job_string(&next, p->name, wide);
        info->pDocument = put_job_string(&next, j->doc, wide);
        info->pDatatype = put_job_string(&next, j->datatype, wide);
        info->Status = j->status;
        info->Position = first + i + 1;
    }
    *returned = n;
    free(jobs);
    return 1;
}

BOOL EnumJobsA(void *h, DWORD first, DWORD count, DWORD level, unsigned char *buf, DWORD size, DWORD *needed, DWORD *returned)
{
    return enum_jobs(h, first, count, level, buf, size, needed, returned, 0);
}

BOOL EnumJobsW(void *h, DWORD first, DWORD count, DWORD level, unsigned char *buf, DWORD size, DWORD *needed, DWORD *returned)
{
    return enum_jobs(h, first, count, level, buf, size, needed, returned, 1);
}

typedef struct {
    DWORD dwStatus;
    char *pszStatus;
    DWORD dwSeverity;
} PORT_INFO_3A;

/* Stores the port status in every queue on that port. */
BOOL SetPortA(const char *server, const char *port_name, DWORD level, PORT_INFO_3A *info)
{
    char root[1024], dir[1400], port[256], text[64], path[1500];
    DIR *d;
    struct dirent *e;
    BOOL found = 0;
    (void)server;
    if (level != 3 || !info || !port_name) return 0;
    queue_dir(root, sizeof root, "");
    d = opendir(root);
    if (!d) return 0;
    snprintf(text, sizeof text, "0x%X 0x%X\n", info->dwStatus, info->dwSeverity);
    while ((e = readdir(d)) != NULL) {
        if (e->d_name[0] == '.') continue;
        snprintf(dir, sizeof dir, "%s%s", root, e->d_name);
        read_text(dir, "port", port, sizeof port);
        if (strcmp(port, port_name) != 0) continue;
        state_path(path, sizeof path, dir, "port_status");
        write_file(path, text, strlen(text), "wb");
        found = 1;
    }
    closedir(d);
    return found;
}

/* ---------------------------------------------------------------- Sk1_Api_dll */

/* Hands the printer's queued reply bytes, at most *size, and sets *size to the count. */
BOOL ReadRawData(const char *printer, unsigned char *buf, int *size)
{
    char dir[1024], path[1100];
    size_t have, n;
    unsigned char *data;
    queue_dir(dir, sizeof dir, printer ? printer : "");
    if (!printer || !is_dir(dir)) {
        *size = 0;
        return 0;
    }
    pthread_mutex_lock(&lock);
    state_path(path, sizeof path, dir, "reply.bin");
    data = read_file(path, &have);
    n = have < (size_t)*size ? have : (size_t)*size;
    if (n) memcpy(buf, data, n);
    write_file(path, data ? data + n : (unsigned char *)"", have - n, "wb");
    pthread_mutex_unlock(&lock);
    free(data);
    *size = (int)n;
    return 1;
}

/* Sends bytes straight to the printer, which takes them as a document. */
BOOL WriteRawData(const char *printer, const unsigned char *data, int size)
{
    char dir[1024];
    queue_dir(dir, sizeof dir, printer ? printer : "");
    if (!printer || !is_dir(dir)) return 0;
    pthread_mutex_lock(&lock);
    printer_take(dir, data, size);
    pthread_mutex_unlock(&lock);
    return 1;
}

BOOL ReadCancel(const char *printer)
{
    char dir[1024], path[1100];
    queue_dir(dir, sizeof dir, printer ? printer : "");
    if (!printer || !is_dir(dir)) return 0;
    state_path(path, sizeof path, dir, "reply.bin");
    unlink(path);
    return 1;
}

/* Empties the reply queues of every printer. */
static BOOL clear_all(void)
{
    char root[1024], path[1400];
    DIR *d;
    struct dirent *e;
    queue_dir(root, sizeof root, "");
    d = opendir(root);
    if (!d) return 1;
    while ((e = readdir(d)) != NULL) {
        if (e->d_name[0] == '.') continue;
        snprintf(path, sizeof path, "%s%s/reply.bin", root, e->d_name);
        unlink(path);
    }
    closedir(d);
    return 1;
}

BOOL InitRawData(void) { return clear_all(); }

BOOL ClearRawData(void) { return clear_all(); }
