/*
 * Stand-in for SetupPOS_PCSConfig.dll, the maker's native port-communication-service
 * configuration library (not the real product). It keeps the logical ports SetupPOS creates,
 * reads and deletes in a text file: one line per port, "name" then TAB-separated settings
 * "n<id>=<number>" or "s<id>=<text>". The file is the path given to CS_InitializePortConfig,
 * else $PCS_CONFIG_FILE, else PCSConfig.ports in the working directory.
 * Strings cross the boundary as UTF-16 (the callers use CharSet.Unicode); names are ASCII.
 * Build: gcc -shared -fPIC -o out/SetupPOS/libSetupPOS_PCSConfig.so stubs/SetupPOS_PCSConfig/SetupPOS_PCSConfig.c
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define CONFIG_SUCCESS 0
#define CONFIG_ERR_PARAM ((int32_t)0x80000003)
#define CONFIG_ERR_MEM_MORE ((int32_t)0x80000009)
#define CONFIG_ERR_FILE_NOT_FOUND ((int32_t)0x20000005)
#define CONFIG_ERR_ADD_PORT ((int32_t)0x20000001)
#define CONFIG_ERR_PORT_CONFIG_NOT_FOUND ((int32_t)0x2000000B)

#define MAX_PORTS 64
#define MAX_CONFIGS 32
#define MAX_TEXT 256

typedef struct { int id; int is_text; int32_t number; char text[MAX_TEXT]; } config_t;
typedef struct { char name[MAX_TEXT]; int count; config_t configs[MAX_CONFIGS]; } port_t;

static char file_path[1024];
static port_t ports[MAX_PORTS];
static int port_count;

static void to_ascii(const uint16_t *w, char *out, size_t size)
{
    size_t i = 0;
    for (; w && w[i] && i + 1 < size; i++)
        out[i] = w[i] < 128 ? (char)w[i] : '?';
    out[i] = 0;
}

static const char *path(void)
{
    if (file_path[0]) return file_path;
    const char *env = getenv("PCS_CONFIG_FILE");
    return env && *env ? env : "PCSConfig.ports";
}

static void load(void)
{
    char line[4096];
    FILE *f = fopen(path(), "r");
    port_count = 0;
    if (!f) return;
    while (port_count < MAX_PORTS && fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        if (!line[0]) continue;
        port_t *p = &ports[port_count++];
        memset(p, 0, sizeof *p);
        char *field = strtok(line, "\t");
        snprintf(p->name, sizeof p->name, "%s", field);
        while ((field = strtok(NULL, "\t")) && p->count < MAX_CONFIGS) {
            config_t *c = &p->configs[p->count++];
            c->is_text = field[0] == 's';
            c->id = atoi(field + 1);
            char *value = strchr(field, '=');
            value = value ? value + 1 : "";
            if (c->is_text) snprintf(c->text, sizeof c->text, "%s", value);
            else c->number = (int32_t)strtol(value, NULL, 10);
        }
    }
    fclose(f);
}

static int32_t save(void)
{
    FILE *f = fopen(path(), "w");
    if (!f) return CONFIG_ERR_FILE_NOT_FOUND;
    for (int i = 0; i < port_count; i++) {
        fputs(ports[i].name, f);
        for (int j = 0; j < ports[i].count; j++) {
            config_t *c = &ports[i].configs[j];
            if (c->is_text) fprintf(f, "\ts%d=%s", c->id, c->text);
            else fprintf(f, "\tn%d=%d", c->id, c->number);
        }
        fputc('\n', f);
    }
    fclose(f);
    return CONFIG_SUCCESS;
}

static port_t *find_port(const uint16_t *wname)
{
    char name[MAX_TEXT];
    to_ascii(wname, name, sizeof name);
    for (int i = 0; i < port_count; i++)
        if (strcmp(ports[i].name, name) == 0) return &ports[i];
    return NULL;
}

static config_t *find_config(port_t *p, int id, int create)
{
    for (int j = 0; j < p->count; j++)
        if (p->configs[j].id == id) return &p->configs[j];
    if (!create || p->count == MAX_CONFIGS) return NULL;
    config_t *c = &p->configs[p->count++];
    memset(c, 0, sizeof *c);
    c->id = id;
    return c;
}

/* Copies text into the caller's buffer: with no buffer only the needed count is reported. */
static int32_t give_text(const char *text, int extra, uint16_t *buf, int32_t *count)
{
    int32_t needed = (int32_t)strlen(text) + extra;
    if (!buf) { *count = needed; return CONFIG_SUCCESS; }
    if (*count < needed) { *count = needed; return CONFIG_ERR_MEM_MORE; }
    for (int32_t i = 0; i < needed; i++) buf[i] = (uint8_t)text[i];
    *count = needed;
    return CONFIG_SUCCESS;
}

int32_t CS_InitializePortConfig(const uint16_t *pcs_path)
{
    to_ascii(pcs_path, file_path, sizeof file_path);
    return CONFIG_SUCCESS;
}

int32_t CS_EnumPortName(const uint16_t *url, uint16_t *buf, int32_t *count)
{
    char names[MAX_PORTS * MAX_TEXT] = "";
    size_t len = 0;
    if (!count) return CONFIG_ERR_PARAM;
    load();
    for (int i = 0; i < port_count; i++) {
        strcpy(names + len, ports[i].name);
        len += strlen(ports[i].name) + 1; /* each name ends with a NUL separator */
    }
    if (!buf) { *count = (int32_t)len; return CONFIG_SUCCESS; }
    if (*count < (int32_t)len) { *count = (int32_t)len; return CONFIG_ERR_MEM_MORE; }
    for (size_t i = 0; i < len; i++) buf[i] = (uint8_t)names[i];
    *count = (int32_t)len;
    return CONFIG_SUCCESS;
}

int32_t CS_AddPort(const uint16_t *url, uint16_t *buf, int32_t *count)
{
    char name[MAX_TEXT];
    if (!count) return CONFIG_ERR_PARAM;
    load();
    if (port_count == MAX_PORTS) return CONFIG_ERR_ADD_PORT;
    for (int n = 1;; n++) {
        int used = 0;
        snprintf(name, sizeof name, "ESDPRT%03d", n);
        for (int i = 0; i < port_count; i++) used |= strcmp(ports[i].name, name) == 0;
        if (!used) break;
    }
    int32_t result = give_text(name, 0, buf, count);
    if (result != CONFIG_SUCCESS) return result;
    memset(&ports[port_count], 0, sizeof ports[port_count]);
    strcpy(ports[port_count++].name, name);
    return save();
}

int32_t CS_DeletePort(const uint16_t *url, const uint16_t *name)
{
    load();
    port_t *p = find_port(name);
    if (!p) return CONFIG_ERR_PORT_CONFIG_NOT_FOUND;
    memmove(p, p + 1, (size_t)(ports + port_count - (p + 1)) * sizeof *p);
    port_count--;
    return save();
}

int32_t CS_GetPortConfigNumber(const uint16_t *url, const uint16_t *name, int32_t id, int32_t *value)
{
    load();
    port_t *p = find_port(name);
    config_t *c = p ? find_config(p, id, 0) : NULL;
    if (!c || c->is_text) return CONFIG_ERR_PORT_CONFIG_NOT_FOUND;
    *value = c->number;
    return CONFIG_SUCCESS;
}

int32_t CS_GetPortConfigString(const uint16_t *url, const uint16_t *name, int32_t id, uint16_t *buf, int32_t *count)
{
    load();
    port_t *p = find_port(name);
    config_t *c = p ? find_config(p, id, 0) : NULL;
    if (!c || !c->is_text || !count) return CONFIG_ERR_PORT_CONFIG_NOT_FOUND;
    return give_text(c->text, 0, buf, count);
}

int32_t CS_SetPortConfigNumber(const uint16_t *url, const uint16_t *name, int32_t id, int32_t value)
{
    load();
    port_t *p = find_port(name);
    config_t *c = p ? find_config(p, id, 1) : NULL;
    if (!c) return CONFIG_ERR_PORT_CONFIG_NOT_FOUND;
    c->is_text = 0;
    c->number = value;
    return save();
}

int32_t CS_SetPortConfigString(const uint16_t *url, const uint16_t *name, int32_t id, const uint16_t *value)
{
    load();
    port_t *p = find_port(name);
    config_t *c = p ? find_config(p, id, 1) : NULL;
    if (!c) return CONFIG_ERR_PORT_CONFIG_NOT_FOUND;
    c->is_text = 1;
    to_ascii(value, c->text, sizeof c->text);
    return save();
}

int32_t CS_DeletePortConfig(const uint16_t *url, const uint16_t *name, int32_t id)
{
    load();
    port_t *p = find_port(name);
    config_t *c = p ? find_config(p, id, 0) : NULL;
    if (!c) return CONFIG_ERR_PORT_CONFIG_NOT_FOUND;
    *c = p->configs[--p->count];
    return save();
}
