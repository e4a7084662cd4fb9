/* Stand-in for the kernel32 INI (private profile) functions that the parts import, for Linux.
   The Windows rules hold: names match without regard to case, a missing key gives the default,
   a null key deletes a section and a null value a key, lists come back NUL-separated and end
   with a double NUL, and the return value counts the characters copied. */
#include <ctype.h>
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

typedef struct { char **lines; int count; const char *eol; } ini_t;

/* Windows paths: backslashes become slashes, and each part that does not exist as written is
   looked up without regard to case. */
static void resolve_path(const char *in, char *out, size_t size)
{
    char path[4096], built[4096] = "";
    struct stat st;
    snprintf(path, sizeof path, "%s", in);
    for (char *c = path; *c; c++) if (*c == '\\') *c = '/';
    if (path[0] == '/') strcpy(built, "/");
    for (char *part = strtok(path, "/"); part; part = strtok(NULL, "/")) {
        char next[4096];
        snprintf(next, sizeof next, "%s%s%s", built, (*built && built[strlen(built) - 1] != '/') ? "/" : "", part);
        if (stat(next, &st) != 0) {
            DIR *dir = opendir(*built ? built : ".");
            struct dirent *e;
            while (dir && (e = readdir(dir)) != NULL) {
                if (strcasecmp(e->d_name, part) == 0) {
                    snprintf(next, sizeof next, "%s%s%s", built, (*built && built[strlen(built) - 1] != '/') ? "/" : "", e->d_name);
                    break;
                }
            }
            if (dir) closedir(dir);
        }
        snprintf(built, sizeof built, "%s", next);
    }
    snprintf(out, size, "%s", built);
}

static char *trim(char *s)
{
    while (isspace((unsigned char)*s)) s++;
    char *end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1])) *--end = '\0';
    return s;
}

static void ini_load(const char *file, ini_t *ini)
{
    char path[4096];
    ini->lines = NULL; ini->count = 0; ini->eol = "\r\n";
    resolve_path(file, path, sizeof path);
    FILE *f = fopen(path, "rb");
    if (!f) return;
    fseek(f, 0, SEEK_END);
    long len = ftell(f);
    fseek(f, 0, SEEK_SET);
    char *text = malloc(len + 1);
    len = (long)fread(text, 1, len, f);
    text[len] = '\0';
    fclose(f);
    if (len > 0 && !strstr(text, "\r\n")) ini->eol = "\n";
    for (char *line = text; *line || line < text + len; ) {
        char *nl = strchr(line, '\n');
        if (nl) *nl = '\0';
        size_t n = strlen(line);
        if (n && line[n - 1] == '\r') line[n - 1] = '\0';
        ini->lines = realloc(ini->lines, sizeof(char *) * (ini->count + 1));
        ini->lines[ini->count++] = strdup(line);
        if (!nl) break;
        line = nl + 1;
    }
    free(text);
}

static int ini_save(const char *file, ini_t *ini)
{
    char path[4096];
    resolve_path(file, path, sizeof path);
    FILE *f = fopen(path, "wb");
    if (!f) return 0;
    for (int i = 0; i < ini->count; i++) fprintf(f, "%s%s", ini->lines[i], ini->eol);
    fclose(f);
    return 1;
}

static void ini_free(ini_t *ini)
{
    for (int i = 0; i < ini->count; i++) free(ini->lines[i]);
    free(ini->lines);
}

static void ini_remove(ini_t *ini, int from, int to)
{
    for (int i = from; i < to; i++) free(ini->lines[i]);
    memmove(ini->lines + from, ini->lines + to, sizeof(char *) * (ini->count - to));
    ini->count -= to - from;
}

static void ini_insert(ini_t *ini, int at, char *line)
{
    ini->lines = realloc(ini->lines, sizeof(char *) * (ini->count + 1));
    memmove(ini->lines + at + 1, ini->lines + at, sizeof(char *) * (ini->count - at));
    ini->lines[at] = line;
    ini->count++;
}

/* The section name of a header line "[name]" into name, or 0 when the line is not a header. */
static int header_name(const char *line, char *name, size_t size)
{
    char copy[4096];
    snprintf(copy, sizeof copy, "%s", line);
    char *s = trim(copy);
    char *close = strchr(s, ']');
    if (*s != '[' || !close) return 0;
    *close = '\0';
    snprintf(name, size, "%s", trim(s + 1));
    return 1;
}

/* The key of a "key=value" line into key, with its value, or 0 when the line holds no key. */
static int key_value(char *line, char *key, size_t size, char **value)
{
    char copy[4096];
    snprintf(copy, sizeof copy, "%s", line);
    char *s = trim(copy);
    char *eq = strchr(s, '=');
    if (!eq || *s == ';' || *s == '[') return 0;
    *eq = '\0';
    snprintf(key, size, "%s", trim(s));
    if (value) *value = trim(strchr(line, '=') + 1);
    return 1;
}

/* The line of the header of a section, and in *end the line after its last line; -1 when missing. */
static int find_section(ini_t *ini, const char *section, int *end)
{
    char name[4096];
    for (int i = 0; i < ini->count; i++) {
        if (!header_name(ini->lines[i], name, sizeof name) || strcasecmp(name, section) != 0) continue;
        int j = i + 1;
        while (j < ini->count && !header_name(ini->lines[j], name, sizeof name)) j++;
        *end = j;
        return i;
    }
    return -1;
}

static int find_key(ini_t *ini, int start, int end, const char *key)
{
    char name[4096];
    for (int i = start + 1; i < end; i++)
        if (key_value(ini->lines[i], name, sizeof name, NULL) && strcasecmp(name, key) == 0) return i;
    return -1;
}

/* Copies a NUL-separated list (length len, without its closing NUL) and closes it with a double NUL. */
static long copy_list(const char *list, long len, char *buffer, long size)
{
    if (size <= 0) return 0;
    if (size < 2) { buffer[0] = '\0'; return 0; }
    if (len + 1 <= size) {
        memcpy(buffer, list, len);
        buffer[len] = '\0';
        if (len == 0 && size > 1) buffer[1] = '\0';
        return len;
    }
    memcpy(buffer, list, size - 2);
    buffer[size - 2] = '\0';
    buffer[size - 1] = '\0';
    return size - 2;
}

static long copy_string(const char *text, char *buffer, long size)
{
    if (size <= 0) return 0;
    long n = (long)strlen(text);
    if (n > size - 1) n = size - 1;
    memcpy(buffer, text, n);
    buffer[n] = '\0';
    return n;
}

static void list_add(char **list, long *len, const char *item)
{
    long n = (long)strlen(item);
    *list = realloc(*list, *len + n + 2);
    memcpy(*list + *len, item, n + 1);
    *len += n + 1;
}

long GetPrivateProfileString(const char *section, const char *key, const char *def, char *buffer, long size, const char *file)
{
    ini_t ini;
    char name[4096], *value, *list = NULL;
    long len = 0, result;
    int end, at;
    ini_load(file, &ini);
    if (!section || !key) {
        if (!section) {
            for (int i = 0; i < ini.count; i++)
                if (header_name(ini.lines[i], name, sizeof name)) list_add(&list, &len, name);
        } else if ((at = find_section(&ini, section, &end)) >= 0)
            for (int i = at + 1; i < end; i++)
                if (key_value(ini.lines[i], name, sizeof name, NULL)) list_add(&list, &len, name);
        result = copy_list(list ? list : "", len, buffer, size);
    } else {
        at = find_section(&ini, section, &end);
        int line = at >= 0 ? find_key(&ini, at, end, key) : -1;
        if (line >= 0) {
            key_value(ini.lines[line], name, sizeof name, &value);
            size_t n = strlen(value);
            if (n >= 2 && (value[0] == '"' || value[0] == '\'') && value[n - 1] == value[0]) {
                value[n - 1] = '\0';
                value++;
            }
            result = copy_string(value, buffer, size);
        } else {
            char defcopy[4096];
            snprintf(defcopy, sizeof defcopy, "%s", def ? def : "");
            size_t n = strlen(defcopy);
            while (n > 0 && isspace((unsigned char)defcopy[n - 1])) defcopy[--n] = '\0';
            result = copy_string(defcopy, buffer, size);
        }
    }
    free(list);
    ini_free(&ini);
    return result;
}

long GetPrivateProfileSection(const char *section, char *buffer, long size, const char *file)
{
    ini_t ini;
    char *list = NULL;
    long len = 0, result;
    int end, at;
    ini_load(file, &ini);
    if ((at = find_section(&ini, section, &end)) >= 0)
        for (int i = at + 1; i < end; i++) {
            char *line = trim(ini.lines[i]);
            if (*line && *line != ';') list_add(&list, &len, line);
        }
    result = copy_list(list ? list : "", len, buffer, size);
    free(list);
    ini_free(&ini);
    return result;
}

long GetPrivateProfileSectionNames(char *buffer, long size, const char *file)
{
    return GetPrivateProfileString(NULL, NULL, NULL, buffer, size, file);
}

long WritePrivateProfileString(const char *section, const char *key, const char *value, const char *file)
{
    ini_t ini;
    int end, at, line;
    if (!section) return key == NULL && value == NULL;
    ini_load(file, &ini);
    at = find_section(&ini, section, &end);
    if (!key) {
        if (at >= 0) ini_remove(&ini, at, end);
    } else if (!value) {
        if (at >= 0 && (line = find_key(&ini, at, end, key)) >= 0) ini_remove(&ini, line, line + 1);
    } else {
        char *text = malloc(strlen(key) + strlen(value) + 2);
        sprintf(text, "%s=%s", key, value);
        if (at < 0) {
            char *header = malloc(strlen(section) + 3);
            sprintf(header, "[%s]", section);
            ini_insert(&ini, ini.count, header);
            ini_insert(&ini, ini.count, text);
        } else if ((line = find_key(&ini, at, end, key)) >= 0) {
            free(ini.lines[line]);
            ini.lines[line] = text;
        } else {
            int last = end;
            while (last > at + 1 && strspn(ini.lines[last - 1], " \t") == strlen(ini.lines[last - 1])) last--;
            ini_insert(&ini, last, text);
        }
    }
    long result = ini_save(file, &ini);
    ini_free(&ini);
    return result;
}
