/* Stand-in for the native PLC handler (CEasyPLCHandler) that 029's PLCHanlderWrapper drives, and for the PLCs it
   reaches, for Linux. A simulation connection reads a symbol file: a CoDeSys V2 file as declarations, or (…3) a V3
   symbol configuration XML. No network is reached: a PLC is a symbol file in the device folder PLCHANDLER_DEVICES
   (read at connect time, default /tmp/PLCHandlerDevices), named after the address the connection reaches:
   "<address>_<port>.sym" over TCP (V2, direct or through a gateway), "<address>.xml" for V3 (the V3 address as the
   wrapper gives it), "COM<port>.sym" over RS232. GetAllItems lists every symbol as a PLC does: each variable, each
   element of an array ("a[1,2]") and each member of a structure ("s.x"), with the structure (0x010000) and array
   (0x020000) flags in TypeId.
   V2 declarations, one a line: "name : type" where type is elementary, a declared structure or
   "ARRAY [first..last, ...] OF type"; structures are "TYPE name", member lines, "END_TYPE".
   V3 XML: TypeList holds TypeSimple / TypeArray / TypeUserDef (with UserDefElement iecname/type) elements, each with
   a name and its iecname; NodeList holds nested Node elements, a variable being a Node with a type. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define RESULT_OK 0
#define RESULT_FAILED 1
#define RESULT_NO_DEVICE 2
#define RESULT_BAD_SYMBOLS 3
#define RESULT_NOT_CONNECTED 4

#define TYPE_STRUCTURE 0x010000
#define TYPE_ARRAY 0x020000

/* The layouts 029 declares (PlcSymbolDesc, sequential). */
typedef struct {
    char *Name;
    unsigned int TypeId;
    char *Type;
    unsigned short RefId;
    unsigned int Offset;
    unsigned int Size;
    signed char Access[2];
    unsigned char SwapSize;
} PlcSymbolDesc;

typedef struct { char *name; char *type; } decl_t;
typedef struct { char *name; decl_t *members; int count; } usertype_t;
typedef struct { decl_t *vars; int nvars; usertype_t *types; int ntypes; decl_t *ids; int nids; } model_t;

typedef struct {
    int connected;
    PlcSymbolDesc *items;
    unsigned int count;
} CEasyPLCHandler;

static char *dup(const char *s, size_t n)
{
    char *d = malloc(n + 1);
    memcpy(d, s, n);
    d[n] = 0;
    return d;
}

static char *trim(char *s)
{
    while (isspace((unsigned char)*s)) s++;
    char *e = s + strlen(s);
    while (e > s && (isspace((unsigned char)e[-1]) || e[-1] == ';')) *--e = 0;
    return s;
}

static void add_decl(decl_t **list, int *count, const char *name, const char *type)
{
    *list = realloc(*list, sizeof(decl_t) * (*count + 1));
    (*list)[*count].name = strdup(name);
    (*list)[*count].type = strdup(type);
    (*count)++;
}

static usertype_t *add_type(model_t *m, const char *name)
{
    m->types = realloc(m->types, sizeof(usertype_t) * (m->ntypes + 1));
    usertype_t *t = &m->types[m->ntypes++];
    t->name = strdup(name);
    t->members = NULL;
    t->count = 0;
    return t;
}

static void free_decls(decl_t *list, int count)
{
    for (int i = 0; i < count; i++) { free(list[i].name); free(list[i].type); }
    free(list);
}

static void free_model(model_t *m)
{
    free_decls(m->vars, m->nvars);
    free_decls(m->ids, m->nids);
    for (int i = 0; i < m->ntypes; i++) { free(m->types[i].name); free_decls(m->types[i].members, m->types[i].count); }
    free(m->types);
}

/* The whole file, or NULL; a Windows path's backslashes are read as slashes. */
static char *read_file(const char *path)
{
    char name[4096];
    snprintf(name, sizeof name, "%s", path);
    for (char *c = name; *c; c++) if (*c == '\\') *c = '/';
    FILE *f = fopen(name, "rb");
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    long size = ftell(f);
    fseek(f, 0, SEEK_SET);
    char *text = malloc(size + 1);
    text[fread(text, 1, size, f)] = 0;
    fclose(f);
    return text;
}

static int read_declarations(const char *text, model_t *m)
{
    usertype_t *current = NULL;
    char *copy = strdup(text), *save = NULL;
    for (char *line = strtok_r(copy, "\n", &save); line; line = strtok_r(NULL, "\n", &save)) {
        line = trim(line);
        char *colon = strchr(line, ':');
        if (strncmp(line, "TYPE ", 5) == 0)
            current = add_type(m, trim(line + 5));
        else if (strcmp(line, "END_TYPE") == 0)
            current = NULL;
        else if (colon) {
            *colon = 0;
            if (current) add_decl(&current->members, &current->count, trim(line), trim(colon + 1));
            else add_decl(&m->vars, &m->nvars, trim(line), trim(colon + 1));
        }
        else if (*line) { free(copy); return RESULT_BAD_SYMBOLS; }
    }
    free(copy);
    return RESULT_OK;
}

/* The value of attribute name in the tag text (up to '>'), or NULL. */
static char *attribute(const char *tag, const char *end, const char *name)
{
    size_t n = strlen(name);
    for (const char *p = tag; p + n + 2 < end; p++) {
        if (isspace((unsigned char)p[0]) && strncmp(p + 1, name, n) == 0 && p[n + 1] == '=' && p[n + 2] == '"') {
            const char *v = p + n + 3, *q = memchr(v, '"', end - v);
            return q ? dup(v, q - v) : NULL;
        }
    }
    return NULL;
}

static int is(const char *tag, size_t len, const char *element)
{
    return len == strlen(element) && strncmp(tag, element, len) == 0;
}

static const char *type_by_id(model_t *m, const char *id)
{
    for (int i = 0; i < m->nids; i++) if (strcmp(m->ids[i].name, id) == 0) return m->ids[i].type;
    return id;
}

static int read_xml(const char *text, model_t *m)
{
    char path[4096] = "";
    usertype_t *current = NULL;
    for (const char *p = strchr(text, '<'); p; p = strchr(p + 1, '<')) {
        const char *end = strchr(p, '>');
        if (!end) return RESULT_BAD_SYMBOLS;
        int closing = p[1] == '/', empty = end[-1] == '/';
        const char *tag = p + 1 + closing;
        size_t len = strcspn(tag, " \t\r\n/>");
        char *name = attribute(p, end, "name"), *iec = attribute(p, end, "iecname"), *type = attribute(p, end, "type");
        if (!closing && (is(tag, len, "TypeSimple") || is(tag, len, "TypeArray") || is(tag, len, "TypeUserDef")) && name && iec) {
            add_decl(&m->ids, &m->nids, name, iec);
            if (is(tag, len, "TypeUserDef")) current = add_type(m, iec);
        }
        else if (closing && is(tag, len, "TypeUserDef"))
            current = NULL;
        else if (!closing && is(tag, len, "UserDefElement") && current && iec && type)
            add_decl(&current->members, &current->count, iec, type);
        else if (closing && is(tag, len, "Node")) {
            char *dot = strrchr(path, '.');
            if (dot) *dot = 0; else path[0] = 0;
        }
        else if (is(tag, len, "Node") && name) {
            char full[4096];
            snprintf(full, sizeof full, "%s%s%s", path, *path ? "." : "", name);
            if (type) add_decl(&m->vars, &m->nvars, full, type);
            if (!empty) snprintf(path, sizeof path, "%s", full);
        }
        free(name); free(iec); free(type);
    }
    /* Types are named by id: each becomes its iecname. */
    for (int i = 0; i < m->nvars; i++) { char *t = strdup(type_by_id(m, m->vars[i].type)); free(m->vars[i].type); m->vars[i].type = t; }
    for (int j = 0; j < m->ntypes; j++)
        for (int i = 0; i < m->types[j].count; i++) {
            decl_t *d = &m->types[j].members[i];
            char *t = strdup(type_by_id(m, d->type));
            free(d->type);
            d->type = t;
        }
    return RESULT_OK;
}

static void add_item(CEasyPLCHandler *h, const char *name, const char *type, unsigned int typeId)
{
    h->items = realloc(h->items, sizeof(PlcSymbolDesc) * (h->count + 1));
    PlcSymbolDesc *s = &h->items[h->count++];
    memset(s, 0, sizeof *s);
    s->Name = strdup(name);
    s->Type = strdup(type);
    s->TypeId = typeId;
    s->RefId = (unsigned short)h->count;
    s->Access[0] = 'r';
    s->Access[1] = 'w';
}

static void expand(CEasyPLCHandler *h, model_t *m, const char *name, const char *type, int depth)
{
    if (depth > 16) return;
    if (strncasecmp(type, "ARRAY", 5) == 0) {
        const char *open = strchr(type, '['), *close = strchr(type, ']'), *base = close ? strstr(close, "OF ") : NULL;
        int lower[8], upper[8], index[8], dims = 0;
        if (!open || !base) { add_item(h, name, type, 0); return; }
        for (const char *d = open + 1; d < close && dims < 8; dims++) {
            if (sscanf(d, "%d..%d", &lower[dims], &upper[dims]) != 2) { lower[dims] = 0; upper[dims] = -1; }
            index[dims] = lower[dims];
            d = memchr(d, ',', close - d);
            if (!d) { dims++; break; }
            d++;
        }
        base += 3;
        while (*base == ' ') base++;
        add_item(h, name, type, TYPE_ARRAY);
        for (int i = 0; i < dims; i++) if (upper[i] < lower[i]) return;
        /* Every element, the last index counting fastest. */
        while (1) {
            char element[4096];
            int n = snprintf(element, sizeof element, "%s[", name);
            for (int i = 0; i < dims; i++) n += snprintf(element + n, sizeof element - n, "%s%d", i ? "," : "", index[i]);
            snprintf(element + n, sizeof element - n, "]");
            expand(h, m, element, base, depth + 1);
            int i = dims - 1;
            while (i >= 0 && ++index[i] > upper[i]) { index[i] = lower[i]; i--; }
            if (i < 0) break;
        }
        return;
    }
    for (int i = 0; i < m->ntypes; i++) {
        if (strcasecmp(m->types[i].name, type) == 0) {
            add_item(h, name, type, TYPE_STRUCTURE);
            for (int j = 0; j < m->types[i].count; j++) {
                char member[4096];
                snprintf(member, sizeof member, "%s.%s", name, m->types[i].members[j].name);
                expand(h, m, member, m->types[i].members[j].type, depth + 1);
            }
            return;
        }
    }
    add_item(h, name, type, 0);
}

static void clear_items(CEasyPLCHandler *h)
{
    for (unsigned int i = 0; i < h->count; i++) { free(h->items[i].Name); free(h->items[i].Type); }
    free(h->items);
    h->items = NULL;
    h->count = 0;
    h->connected = 0;
}

/* Reads the symbols of file into the handler's list; xml selects the V3 format. */
static int connect_file(CEasyPLCHandler *h, const char *file, int xml, int missing)
{
    model_t m = { 0 };
    clear_items(h);
    char *text = read_file(file);
    if (!text) return missing;
    int result = xml ? read_xml(text, &m) : read_declarations(text, &m);
    free(text);
    if (result == RESULT_OK) {
        for (int i = 0; i < m.nvars; i++) expand(h, &m, m.vars[i].name, m.vars[i].type, 0);
        h->connected = 1;
    }
    free_model(&m);
    return result;
}

static int connect_device(CEasyPLCHandler *h, const char *address, const char *extension)
{
    const char *dir = getenv("PLCHANDLER_DEVICES");
    char file[4096];
    snprintf(file, sizeof file, "%s/%s%s", dir && *dir ? dir : "/tmp/PLCHandlerDevices", address, extension);
    return connect_file(h, file, strcmp(extension, ".xml") == 0, RESULT_NO_DEVICE);
}

CEasyPLCHandler *PLCHandler_Create(void)
{
    return calloc(1, sizeof(CEasyPLCHandler));
}

void PLCHandler_Delete(CEasyPLCHandler *h)
{
    if (!h) return;
    clear_items(h);
    free(h);
}

int PLCHandler_ConnectToSimulation(CEasyPLCHandler *h, const char *file, int options, int timeout)
{
    return connect_file(h, file, 0, RESULT_FAILED);
}

int PLCHandler_ConnectToSimulation3(CEasyPLCHandler *h, const char *file, int options, int timeout)
{
    return connect_file(h, file, 1, RESULT_FAILED);
}

int PLCHandler_ConnectTcpipViaGateway(CEasyPLCHandler *h, const char *gateway, const char *address, int protocol, int options, int tries, int timeout, unsigned int port)
{
    char device[512];
    snprintf(device, sizeof device, "%s_%u", address, port);
    return connect_device(h, device, ".sym");
}

int PLCHandler_ConnectTcpipViaArti(CEasyPLCHandler *h, const char *address, int protocol, int options, int tries, int timeout, unsigned int port)
{
    return PLCHandler_ConnectTcpipViaGateway(h, NULL, address, protocol, options, tries, timeout, port);
}

int PLCHandler_ConnectViaGateway3(CEasyPLCHandler *h, const char *gateway, const char *address, int tries, int timeout)
{
    return connect_device(h, address, ".xml");
}

int PLCHandler_ConnectViaArti3(CEasyPLCHandler *h, const char *address, int tries, int timeout)
{
    return connect_device(h, address, ".xml");
}

int PLCHandler_ConnectRs232ViaArti(CEasyPLCHandler *h, short port, unsigned int baudRate, int options, int tries, int timeout)
{
    char device[64];
    snprintf(device, sizeof device, "COM%d", port);
    return connect_device(h, device, ".sym");
}

/* The symbol list of the connection; it stays the handler's until the next connect or the delete. */
int PLCHandler_GetAllItems(CEasyPLCHandler *h, PlcSymbolDesc **items, unsigned int *count)
{
    if (!h->connected) return RESULT_NOT_CONNECTED;
    *items = h->items;
    *count = h->count;
    return RESULT_OK;
}
