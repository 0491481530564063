/*
 * Stand-in for the native AMI card-reader library (AmiAPI) and the device behind it.
 * The real library, its reader and its card can't be had here. This one answers the
 * calls that the wrapper imports, computing each answer from its input. The card
 * on the reader is a text file named by the environment variable AMI_CARD, with
 * lines chip_low=, network_id=, provider=, sn= and dump=; no file means no card.
 * Build: gcc -shared -fPIC -o libAmiAPI.so AmiAPI.c
 */
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define CARD_NOT_DETECTED -3997
#define WRONG_CARD -3996
#define DUMP_SIZE 16384
#define VERSION "AmiAPI stand-in 1.0"

typedef void (*notify_callback)(int in_result, const char *msg_input);
typedef void (*log_callback)(const char *fmt, void *args);

struct card { long long chip_low; int network_id, provider, sn; char dump[DUMP_SIZE]; };

enum task { TASK_NONE, TASK_DUMP, TASK_RESTORE, TASK_READ };
static const char *task_names[] = { "no", "dump", "restore", "read" };

static notify_callback notify;
static log_callback logger;
static char result[DUMP_SIZE + 512];
static char notice[DUMP_SIZE + 512];
static enum task pending = TASK_NONE;
static unsigned dump_provider;
static struct card restore;

/* Hands the format and its arguments, one pointer-sized slot each, to the log callback. */
static void amilog(const char *fmt, ...)
{
    intptr_t slots[100] = { 0 };
    int n = 0;
    va_list ap;
    va_start(ap, fmt);
    for (const char *p = fmt; *p && n < 100; p++) {
        if (*p != '%')
            continue;
        p++;
        if (*p == 'd')
            slots[n++] = va_arg(ap, int);
        else if (*p == 'u')
            slots[n++] = va_arg(ap, unsigned);
        else if (*p == 's')
            slots[n++] = (intptr_t)va_arg(ap, const char *);
    }
    va_end(ap);
    if (logger)
        logger(fmt, slots);
}

/* Copies the value of attribute name="..." or of element <name>...</name> into out. */
static int xml_value(const char *xml, const char *name, int attribute, char *out, size_t size)
{
    char open[64], close[64];
    snprintf(open, sizeof open, attribute ? " %s=\"" : "<%s>", name);
    snprintf(close, sizeof close, attribute ? "\"" : "</%s>", name);
    const char *start = strstr(xml, open);
    if (!start)
        return 0;
    start += strlen(open);
    const char *end = strstr(start, close);
    if (!end || (size_t)(end - start) >= size)
        return 0;
    memcpy(out, start, end - start);
    out[end - start] = 0;
    return 1;
}

static long long xml_number(const char *xml, const char *name, int attribute)
{
    char value[32];
    return xml_value(xml, name, attribute, value, sizeof value) ? atoll(value) : 0;
}

static int card_load(struct card *c)
{
    const char *path = getenv("AMI_CARD");
    static char line[DUMP_SIZE + 64];
    FILE *f = path ? fopen(path, "r") : NULL;
    if (!f)
        return 0;
    memset(c, 0, sizeof *c);
    while (fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        char *value = strchr(line, '=');
        if (!value)
            continue;
        *value++ = 0;
        if (!strcmp(line, "chip_low"))
            c->chip_low = atoll(value);
        else if (!strcmp(line, "network_id"))
            c->network_id = atoi(value);
        else if (!strcmp(line, "provider"))
            c->provider = atoi(value);
        else if (!strcmp(line, "sn"))
            c->sn = atoi(value);
        else if (!strcmp(line, "dump"))
            snprintf(c->dump, sizeof c->dump, "%s", value);
    }
    fclose(f);
    return 1;
}

static int card_save(const struct card *c)
{
    FILE *f = fopen(getenv("AMI_CARD"), "w");
    if (!f)
        return 0;
    fprintf(f, "chip_low=%lld\nnetwork_id=%d\nprovider=%d\nsn=%d\ndump=%s\n",
            c->chip_low, c->network_id, c->provider, c->sn, c->dump);
    return fclose(f) == 0;
}

static int devices_reply(const char *call, const char *module, const char *address, char **out)
{
    *out = result;
    result[0] = 0;
    if (!module || !*module) {
        amilog("%s: no reader module", call);
        return -1;
    }
    snprintf(result, sizeof result,
             "<msg><devices><device type=\"%s\" result=\"0\" version=\"" VERSION "\">%s</device></devices></msg>",
             module, address ? address : "");
    amilog("%s: module %s on %s", call, module, address ? address : "");
    return 0;
}

const char *GetVersion(void)
{
    amilog("GetVersion: %s", VERSION);
    return VERSION;
}

void SetNotifyCallback(notify_callback callback) { notify = callback; }

void SetLogCallback(log_callback callback) { logger = callback; }

int ReaderInit(const char *module, const char *address, char **out)
{
    return devices_reply("ReaderInit", module, address, out);
}

int ReaderClose(const char *module, char **out)
{
    return devices_reply("ReaderClose", module, NULL, out);
}

int SAMInit(const char *module, const char *address, char **out)
{
    return devices_reply("SAMInit", module, address, out);
}

int SetCommand(const char *command, char **out)
{
    *out = result;
    result[0] = 0;
    if (command && strstr(command, "<config>")) {
        int app_id = (int)xml_number(command, "app_id", 0);
        int provider = (int)xml_number(command, "provider", 0);
        uint32_t key = ((uint32_t)provider << 16 ^ (uint32_t)app_id) * 2654435761u;
        snprintf(result, sizeof result, "<msg><config_reply result=\"0\" key=\"%08X\" /></msg>", key);
        amilog("SetCommand: config app_id %d provider %d", app_id, provider);
        return 0;
    }
    if (command && strstr(command, "<restore>")) {
        memset(&restore, 0, sizeof restore);
        restore.chip_low = xml_number(command, "chip_low", 1);
        restore.network_id = (int)xml_number(command, "network_id", 1);
        restore.provider = (int)xml_number(command, "provider", 1);
        xml_value(command, "dump", 0, restore.dump, sizeof restore.dump);
        pending = TASK_RESTORE;
        snprintf(result, sizeof result, "<msg><restore_reply result=\"0\" /></msg>");
        amilog("SetCommand: restore chip %u", (unsigned)restore.chip_low);
        return 0;
    }
    amilog("SetCommand: unknown command %s", command ? command : "");
    return -1;
}

int CardDump(unsigned provider, char **out)
{
    dump_provider = provider;
    pending = TASK_DUMP;
    snprintf(result, sizeof result, "<msg><dump_reply result=\"0\" /></msg>");
    *out = result;
    amilog("CardDump: provider %u", provider);
    return 0;
}

int CardRead(char **out)
{
    pending = TASK_READ;
    snprintf(result, sizeof result, "<msg><read_reply result=\"0\" /></msg>");
    *out = result;
    amilog("CardRead: read task");
    return 0;
}

int CardDecodeDump(unsigned chip_low, unsigned provider, const char *dump, char **out)
{
    snprintf(result, sizeof result,
             "<msg><task_complete type=\"dump\" result=\"0\"><card chip_low=\"%u\" provider=\"%u\" /><dump>%s</dump></task_complete></msg>",
             chip_low, provider, dump ? dump : "");
    *out = result;
    amilog("CardDecodeDump: chip %u provider %u", chip_low, provider);
    return 0;
}

int VirtualReload(const char *xml, char **out)
{
    char dump[DUMP_SIZE] = "";
    *out = result;
    result[0] = 0;
    if (!xml || !strstr(xml, "<virtual_reload")) {
        amilog("VirtualReload: no virtual_reload");
        return -1;
    }
    xml_value(xml, "dump", 0, dump, sizeof dump);
    snprintf(result, sizeof result,
             "<msg><task_complete type=\"virtual_reload\" result=\"0\"><dump>%s</dump></task_complete></msg>", dump);
    amilog("VirtualReload: provider %d", (int)xml_number(xml, "provider", 1));
    return 0;
}

void Cancel(void)
{
    amilog("Cancel: %s task dropped", task_names[pending]);
    pending = TASK_NONE;
}

int Exectute(void)
{
    struct card c;
    const char *type = task_names[pending];
    int code = 0;
    if (pending == TASK_NONE) {
        amilog("Exectute: no task");
        return -1;
    }
    if (!card_load(&c))
        code = CARD_NOT_DETECTED;
    else if (pending == TASK_DUMP && c.network_id != (int)dump_provider && c.provider != (int)dump_provider)
        code = WRONG_CARD;
    else if (pending == TASK_RESTORE && c.chip_low != restore.chip_low)
        code = WRONG_CARD;
    else if (pending == TASK_RESTORE) {
        snprintf(c.dump, sizeof c.dump, "%s", restore.dump);
        if (!card_save(&c))
            code = -1;
    }
    if (code == 0 && pending == TASK_READ)
        snprintf(notice, sizeof notice,
                 "<msg><task_complete type=\"read\" result=\"0\"><card chip_low=\"%lld\" network_id=\"%d\" provider=\"%d\" sn=\"%d\" /></task_complete></msg>",
                 c.chip_low, c.network_id, c.provider, c.sn);
    else if (code == 0 && pending == TASK_DUMP)
        snprintf(notice, sizeof notice,
                 "<msg><task_complete type=\"dump\" result=\"0\"><card chip_low=\"%lld\" network_id=\"%d\" provider=\"%d\" sn=\"%d\" /><dump>%s</dump></task_complete></msg>",
                 c.chip_low, c.network_id, c.provider, c.sn, c.dump);
    else
        snprintf(notice, sizeof notice, "<msg><task_complete type=\"%s\" result=\"%d\" /></msg>", type, code);
    pending = TASK_NONE;
    amilog("Exectute: %s result %d", type, code);
    if (notify)
        notify(code, notice);
    return code;
}
