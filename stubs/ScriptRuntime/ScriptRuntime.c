/* Stand-in for the native script runtime ScriptRuntime.dll, for Linux: its MxValue objects and the conversions
   048's MxValue wrapper imports. An MxValue is a reference-counted COM object (IUnknown vtable; Marshal.Release
   drops references). The runtime's own side, which hands values to scripts, is MxValueCreate and MxValueCreateArray.
   Types follow ElleLix.Scripting.DataType. Strings come back as BSTRs (4-byte byte length, UTF-16, NUL), which the
   caller frees. Array elements are 1-based; each GetArrayElement call hands out a new value holding one reference. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

enum { T_BOOLEAN, T_INT32, T_FLOAT, T_DOUBLE, T_TIME, T_ELAPSEDTIME, T_MXSTATUS, T_QUALITYSTATUS, T_STRING, T_UNDEFINED };

typedef struct mxvalue mxvalue_t;
typedef struct {
    int32_t (*QueryInterface)(mxvalue_t *self, const void *iid, void **out);
    uint32_t (*AddRef)(mxvalue_t *self);
    uint32_t (*Release)(mxvalue_t *self);
} unknown_vtbl_t;

struct mxvalue {
    const unknown_vtbl_t *vtbl;
    uint32_t refs;
    int32_t type;
    double number;
    int64_t ticks;
    uint16_t *text;
    int32_t count;
    mxvalue_t **items;
};

static int32_t mx_query_interface(mxvalue_t *self, const void *iid, void **out)
{
    (void)iid;
    self->refs++;
    *out = self;
    return 0;
}

static uint32_t mx_add_ref(mxvalue_t *self)
{
    return ++self->refs;
}

static uint32_t mx_release(mxvalue_t *self)
{
    uint32_t left = --self->refs;
    if (left == 0) {
        for (int32_t i = 0; i < self->count; i++)
            mx_release(self->items[i]);
        free(self->items);
        free(self->text);
        free(self);
    }
    return left;
}

static const unknown_vtbl_t mx_vtbl = { mx_query_interface, mx_add_ref, mx_release };

static size_t u16len(const uint16_t *s)
{
    size_t n = 0;
    if (s) while (s[n]) n++;
    return n;
}

static uint16_t *u16dup(const uint16_t *s)
{
    size_t n = u16len(s);
    uint16_t *copy = malloc((n + 1) * sizeof(uint16_t));
    if (n) memcpy(copy, s, n * sizeof(uint16_t));
    copy[n] = 0;
    return copy;
}

/* The runtime's side: a new value with one reference. */
mxvalue_t *MxValueCreate(int32_t type, double number, int64_t ticks, const uint16_t *text)
{
    mxvalue_t *v = calloc(1, sizeof(mxvalue_t));
    v->vtbl = &mx_vtbl;
    v->refs = 1;
    v->type = type;
    v->number = number;
    v->ticks = ticks;
    v->text = u16dup(text);
    return v;
}

/* Makes v an array of the given values, each of which gets one more reference. */
static mxvalue_t *hold(mxvalue_t *v, int32_t count, mxvalue_t **items)
{
    v->count = count;
    v->items = calloc(count > 0 ? count : 1, sizeof(mxvalue_t *));
    for (int32_t i = 0; i < count; i++) {
        mx_add_ref(items[i]);
        v->items[i] = items[i];
    }
    return v;
}

/* An array of the given values, typed as its first element. */
mxvalue_t *MxValueCreateArray(int32_t count, mxvalue_t **items)
{
    return hold(MxValueCreate(count > 0 ? items[0]->type : T_UNDEFINED, 0, 0, NULL), count, items);
}

static char *ascii(const uint16_t *s)
{
    size_t n = u16len(s);
    char *out = malloc(n + 1);
    for (size_t i = 0; i < n; i++)
        out[i] = s[i] < 0x80 ? (char)s[i] : '?';
    out[n] = '\0';
    return out;
}

double MxValueToDouble(mxvalue_t *v)
{
    switch (v->type) {
    case T_TIME:
    case T_ELAPSEDTIME:
        return (double)v->ticks;
    case T_STRING: {
        char *text = ascii(v->text);
        double d = strtod(text, NULL);
        free(text);
        return d;
    }
    case T_UNDEFINED:
        return 0;
    default:
        return v->number;
    }
}

int32_t MxValueToBoolean(mxvalue_t *v)
{
    if (v->type == T_STRING) {
        char *text = ascii(v->text);
        int32_t b = strcasecmp(text, "true") == 0 || strtod(text, NULL) != 0;
        free(text);
        return b;
    }
    return MxValueToDouble(v) != 0;
}

int64_t MxValueToTime(mxvalue_t *v)
{
    return v->type == T_TIME || v->type == T_ELAPSEDTIME ? v->ticks : (int64_t)MxValueToDouble(v);
}

int64_t MxValueToElapsedTime(mxvalue_t *v)
{
    return MxValueToTime(v);
}

/* A BSTR as SysAllocString makes it. */
static uint16_t *bstr(const uint16_t *s, size_t n)
{
    uint32_t *block = malloc(sizeof(uint32_t) + (n + 1) * sizeof(uint16_t));
    uint16_t *chars = (uint16_t *)(block + 1);
    block[0] = (uint32_t)(n * sizeof(uint16_t));
    if (n) memcpy(chars, s, n * sizeof(uint16_t));
    chars[n] = 0;
    return chars;
}

uint16_t *MxValueToString(mxvalue_t *v)
{
    char text[64] = "";
    uint16_t wide[64];
    size_t n;

    switch (v->type) {
    case T_STRING:
        return bstr(v->text, u16len(v->text));
    case T_BOOLEAN:
        strcpy(text, v->number != 0 ? "True" : "False");
        break;
    case T_INT32:
    case T_MXSTATUS:
    case T_QUALITYSTATUS:
        snprintf(text, sizeof text, "%d", (int32_t)v->number);
        break;
    case T_FLOAT:
    case T_DOUBLE:
        snprintf(text, sizeof text, "%.15g", v->number);
        break;
    case T_TIME:
    case T_ELAPSEDTIME:
        snprintf(text, sizeof text, "%lld", (long long)v->ticks);
        break;
    }
    for (n = 0; text[n]; n++)
        wide[n] = (uint16_t)text[n];
    return bstr(wide, n);
}

int32_t GetMxValueDataType(mxvalue_t *v)
{
    return v->type;
}

int32_t GetArraySize(mxvalue_t *v)
{
    return v->count;
}

mxvalue_t *GetArrayElement(mxvalue_t *v, int32_t index)
{
    if (index < 1 || index > v->count)
        return NULL;
    mxvalue_t *item = v->items[index - 1];
    return hold(MxValueCreate(item->type, item->number, item->ticks, item->text), item->count, item->items);
}
