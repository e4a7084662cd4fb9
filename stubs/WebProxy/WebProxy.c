/* Stand-in for WebProxy.dll, the runtime's web proxy, and for the data server behind it.
   It keeps a session table and a tag table in the process and answers each request JSON
   {"id":n,"function":f,"data":{...}} with {"id":n,"resultCode":c,"message":m,"data":{...}}:
     isLogged                      -> {"isLogged": true when the session is in the table}
     write {"tags":{"A":1,"B":"x"}} -> stores the values
     read  {"tags":["A","B"]}      -> {"values":{"A":1,"B":"x"}}; an unknown tag gives resultCode 1
   A request before CoreRT_Init (or after CoreRT_End) gives 201, one over 64 KiB gives 77, an
   unknown function or a body that is not a JSON object gives 1. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MAX_REQUEST 65536
#define MAX_ITEMS 256

typedef struct { char *name; char *value; } item_t;

static int initialized, connection_type = -1;
static char connection[256];
static item_t sessions[MAX_ITEMS], tags[MAX_ITEMS];
static int session_count, tag_count;

static const char *skip_ws(const char *p)
{
    while (*p == ' ' || *p == '\t' || *p == '\r' || *p == '\n') p++;
    return p;
}

/* The end of the JSON value at p (strings, objects and arrays balanced), or NULL when it is cut. */
static const char *skip_value(const char *p, const char *end)
{
    int depth = 0;
    p = skip_ws(p);
    do {
        if (p >= end || !*p) return NULL;
        if (*p == '"') {
            for (p++; p < end && *p != '"'; p++) if (*p == '\\') p++;
            if (p >= end) return NULL;
            p++;
        } else if (*p == '{' || *p == '[') { depth++; p++; }
        else if (*p == '}' || *p == ']') { depth--; p++; }
        else if (depth == 0) {
            while (p < end && *p && !strchr(",}] \t\r\n", *p)) p++;
        } else p++;
    } while (depth > 0);
    return p;
}

/* Copies the JSON string at p (without its quotes) into out; 0 when p is not a string. */
static int read_string(const char *p, char *out, size_t size)
{
    size_t n = 0;
    p = skip_ws(p);
    if (*p != '"') return 0;
    for (p++; *p && *p != '"'; p++) {
        if (*p == '\\') p++;
        if (n + 1 < size) out[n++] = *p;
    }
    out[n] = '\0';
    return 1;
}

/* The value of key in the object at p, or NULL. */
static const char *member(const char *p, const char *end, const char *key)
{
    char name[256];
    p = skip_ws(p);
    if (!p || *p != '{') return NULL;
    for (p = skip_ws(p + 1); p < end && *p == '"'; ) {
        read_string(p, name, sizeof name);
        p = skip_value(p, end);
        if (!p || *(p = skip_ws(p)) != ':') return NULL;
        const char *value = skip_ws(p + 1);
        if (strcmp(name, key) == 0) return value;
        if (!(p = skip_value(value, end))) return NULL;
        p = skip_ws(p);
        if (*p == ',') p = skip_ws(p + 1);
    }
    return NULL;
}

static item_t *find(item_t *items, int count, const char *name)
{
    for (int i = 0; i < count; i++) if (strcmp(items[i].name, name) == 0) return &items[i];
    return NULL;
}

static char *copy_value(const char *p, const char *end)
{
    const char *stop = skip_value(p, end);
    if (!stop) return NULL;
    return strndup(p, stop - p);
}

typedef struct { char *text; size_t len; } out_t;

static void append(out_t *out, const char *text)
{
    size_t n = strlen(text);
    out->text = realloc(out->text, out->len + n + 1);
    memcpy(out->text + out->len, text, n + 1);
    out->len += n;
}

int CoreRT_Init(void)
{
    initialized = connection_type == 0 || (connection_type == 1 && strchr(connection, '\t') != NULL);
    return initialized;
}

void CoreRT_End(void)
{
    for (int i = 0; i < session_count; i++) { free(sessions[i].name); free(sessions[i].value); }
    session_count = 0;
    initialized = 0;
}

void CoreRT_SetConnectionType(int type, const char *parameters)
{
    connection_type = type;
    snprintf(connection, sizeof connection, "%s", parameters ? parameters : "");
}

int CoreRT_RequireSetSessionInfo(const char *json_input)
{
    return json_input != NULL;
}

int CoreRT_SetSessionInfo(const char *session_id, const char *remote_host, const char *remote_addr,
                          const char *server_protocol, int server_port, int https, const char *browser)
{
    char info[1024];
    snprintf(info, sizeof info, "%s %s %s:%d %s %s", remote_host ? remote_host : "", remote_addr ? remote_addr : "",
             server_protocol ? server_protocol : "", server_port, https ? "https" : "http", browser ? browser : "");
    item_t *session = find(sessions, session_count, session_id);
    if (!session) {
        if (session_count == MAX_ITEMS) return 0;
        session = &sessions[session_count++];
        session->name = strdup(session_id);
    } else free(session->value);
    session->value = strdup(info);
    return 1;
}

void CoreRT_Request(const char *session_id, const char *json_input, char **json_output)
{
    out_t data = { NULL, 0 }, out = { NULL, 0 };
    char id[64] = "0", function[64] = "", message[300] = "";
    int code = 0;
    const char *end = json_input + MAX_REQUEST + 1, *stop = skip_value(json_input, end);
    const char *value;

    append(&data, "{");
    if (!initialized) { code = 201; strcpy(message, "Not initialized"); }
    else if (!stop) { code = 77; strcpy(message, "Request too large"); }
    else if (*skip_ws(json_input) != '{') { code = 1; strcpy(message, "Invalid request"); }
    else {
        if ((value = member(json_input, stop, "id")))
            snprintf(id, sizeof id, "%.*s", (int)(skip_value(value, stop) - value), value);
        if ((value = member(json_input, stop, "function"))) read_string(value, function, sizeof function);
        const char *request = member(json_input, stop, "data");
        const char *list = request ? member(request, stop, "tags") : NULL;
        char name[256];
        if (strcmp(function, "isLogged") == 0) {
            append(&data, find(sessions, session_count, session_id) ? "\"isLogged\": true" : "\"isLogged\": false");
        } else if (strcmp(function, "write") == 0 && list && *list == '{') {
            for (const char *p = skip_ws(list + 1); *p == '"'; ) {
                read_string(p, name, sizeof name);
                p = skip_ws(skip_ws(skip_value(p, stop)) + 1);
                item_t *tag = find(tags, tag_count, name);
                if (!tag && tag_count < MAX_ITEMS) { tag = &tags[tag_count++]; tag->name = strdup(name); tag->value = NULL; }
                if (tag) { free(tag->value); tag->value = copy_value(p, stop); }
                p = skip_ws(skip_value(p, stop));
                if (*p == ',') p = skip_ws(p + 1);
            }
        } else if (strcmp(function, "read") == 0 && list && *list == '[') {
            append(&data, "\"values\": {");
            int first = 1;
            for (const char *p = skip_ws(list + 1); *p == '"'; ) {
                read_string(p, name, sizeof name);
                item_t *tag = find(tags, tag_count, name);
                if (!tag) { code = 1; snprintf(message, sizeof message, "Unknown tag %s", name); }
                else {
                    if (!first) append(&data, ", ");
                    append(&data, "\""); append(&data, tag->name); append(&data, "\": "); append(&data, tag->value);
                    first = 0;
                }
                p = skip_ws(skip_value(p, stop));
                if (*p == ',') p = skip_ws(p + 1);
            }
            append(&data, "}");
        } else { code = 1; snprintf(message, sizeof message, "Unknown function %s", function); }
    }
    append(&data, "}");

    char head[512];
    snprintf(head, sizeof head, "{\"id\":%s,\"resultCode\":%d,\"message\":\"%s\",\"data\":", id, code, message);
    append(&out, head);
    append(&out, data.text);
    append(&out, "}");
    free(data.text);
    *json_output = out.text;
}

void CoreRT_Free(void *allocated_memory)
{
    free(allocated_memory);
}
