/* Stand-in for the native StudioSearchWrapper.dll (the search index behind studio_search.SearchDocument), for Linux.
   StudioSearchOpen(document) gives a handle; each Add call keeps one search part (kind, content, locator) under it;
   StudioSearchSave writes all parts kept so far to the index file "<document>.search" beside the document, one
   UTF-8 line per part: kind TAB locator TAB content, with backslash, tab, CR and LF written as \\ \t \r \n.
   Strings come in as UTF-16 (CharSet.Unicode); a null string is kept as empty. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { const char *kind; char *content; char *locator; } part_t;
typedef struct { char *path; part_t *parts; int count; } doc_t;

static doc_t *docs;
static int doc_count;

/* UTF-16 to UTF-8, surrogate pairs joined. */
static char *utf8(const uint16_t *s)
{
    size_t n = 0, o = 0;
    if (s) while (s[n]) n++;
    char *out = malloc(n * 3 + 1);
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) out[o++] = (char)c;
        else if (c < 0x800) { out[o++] = 0xC0 | (c >> 6); out[o++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { out[o++] = 0xE0 | (c >> 12); out[o++] = 0x80 | ((c >> 6) & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
        else { out[o++] = 0xF0 | (c >> 18); out[o++] = 0x80 | ((c >> 12) & 0x3F); out[o++] = 0x80 | ((c >> 6) & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
    }
    out[o] = '\0';
    return out;
}

static void write_escaped(FILE *f, const char *s)
{
    for (; *s; s++) {
        switch (*s) {
        case '\\': fputs("\\\\", f); break;
        case '\t': fputs("\\t", f); break;
        case '\r': fputs("\\r", f); break;
        case '\n': fputs("\\n", f); break;
        default: fputc(*s, f);
        }
    }
}

/* Handles start at 1; 0 is never given out. */
int32_t StudioSearchOpen(const uint16_t *file_path)
{
    char *path = utf8(file_path);
    for (char *c = path; *c; c++) if (*c == '\\') *c = '/';
    docs = realloc(docs, sizeof(doc_t) * (doc_count + 1));
    docs[doc_count].path = path;
    docs[doc_count].parts = NULL;
    docs[doc_count].count = 0;
    return ++doc_count;
}

/* 1 when the part is kept, 0 for an unknown handle. */
static int add(int32_t doc, const char *kind, const uint16_t *content, const uint16_t *locator)
{
    if (doc < 1 || doc > doc_count) return 0;
    doc_t *d = &docs[doc - 1];
    d->parts = realloc(d->parts, sizeof(part_t) * (d->count + 1));
    d->parts[d->count].kind = kind;
    d->parts[d->count].content = utf8(content);
    d->parts[d->count].locator = utf8(locator);
    d->count++;
    return 1;
}

int StudioSearchAddSymbol(int32_t doc, const uint16_t *content, const uint16_t *locator) { return add(doc, "Symbol", content, locator); }
int StudioSearchAddStringExpression(int32_t doc, const uint16_t *content, const uint16_t *locator) { return add(doc, "StringExpression", content, locator); }
int StudioSearchAddExpression(int32_t doc, const uint16_t *content, const uint16_t *locator) { return add(doc, "Expression", content, locator); }
int32_t StudioSearchAddText(int32_t doc, const uint16_t *content, const uint16_t *locator) { return add(doc, "Text", content, locator); }
int32_t StudioSearchAddScript(int32_t doc, const uint16_t *content, const uint16_t *locator) { return add(doc, "Script", content, locator); }

/* Rewrites the whole index file; returns 0 (FALSE) for an unknown handle or a file that cannot be written. */
int32_t StudioSearchSave(int32_t doc)
{
    if (doc < 1 || doc > doc_count) return 0;
    doc_t *d = &docs[doc - 1];
    size_t len = strlen(d->path);
    char *index = malloc(len + sizeof ".search");
    memcpy(index, d->path, len);
    strcpy(index + len, ".search");
    FILE *f = fopen(index, "wb");
    free(index);
    if (!f) return 0;
    for (int i = 0; i < d->count; i++) {
        fprintf(f, "%s\t", d->parts[i].kind);
        write_escaped(f, d->parts[i].locator);
        fputc('\t', f);
        write_escaped(f, d->parts[i].content);
        fputc('\n', f);
    }
    return fclose(f) == 0;
}
