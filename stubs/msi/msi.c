/* Stand-in for the Windows Installer (msi.dll) product queries that the parts import, for Linux.
   The installed products are this stand-in's own list: the file named by MSI_PRODUCTS, else
   ~/.msi/products. Each line is "UpgradeCode<TAB>ProductCode<TAB>Property=Value<TAB>..." (UTF-8,
   '#' starts a comment). As in Windows, strings are UTF-16, codes are GUIDs in braces matched
   without regard to case, and the return value is a Windows error code. */
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define ERROR_SUCCESS 0u
#define ERROR_INVALID_PARAMETER 87u
#define ERROR_MORE_DATA 234u
#define ERROR_NO_MORE_ITEMS 259u
#define ERROR_UNKNOWN_PRODUCT 1605u
#define ERROR_UNKNOWN_PROPERTY 1608u

typedef uint16_t WCHAR;

/* UTF-16 to UTF-8 (codes up to U+FFFF, which is all GUIDs and property names need). */
static void to_utf8(const WCHAR *in, char *out, size_t size)
{
    size_t n = 0;
    for (; in && *in && n + 4 < size; in++) {
        WCHAR c = *in;
        if (c < 0x80) out[n++] = (char)c;
        else if (c < 0x800) { out[n++] = (char)(0xC0 | (c >> 6)); out[n++] = (char)(0x80 | (c & 0x3F)); }
        else { out[n++] = (char)(0xE0 | (c >> 12)); out[n++] = (char)(0x80 | ((c >> 6) & 0x3F)); out[n++] = (char)(0x80 | (c & 0x3F)); }
    }
    out[n] = '\0';
}

/* UTF-8 to UTF-16; returns the number of UTF-16 characters, writing at most size of them. */
static size_t to_utf16(const char *in, WCHAR *out, size_t size)
{
    size_t n = 0;
    const unsigned char *s = (const unsigned char *)in;
    while (*s) {
        WCHAR c;
        if (*s < 0x80) c = *s++;
        else if ((*s & 0xE0) == 0xC0 && s[1]) { c = (WCHAR)(((s[0] & 0x1F) << 6) | (s[1] & 0x3F)); s += 2; }
        else if (s[1] && s[2]) { c = (WCHAR)(((s[0] & 0x0F) << 12) | ((s[1] & 0x3F) << 6) | (s[2] & 0x3F)); s += 3; }
        else break;
        if (out && n < size) out[n] = c;
        n++;
    }
    return n;
}

/* A GUID in braces: {XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX}. */
static int is_guid(const char *s)
{
    if (strlen(s) != 38 || s[0] != '{' || s[37] != '}') return 0;
    for (int i = 1; i < 37; i++) {
        if (i == 9 || i == 14 || i == 19 || i == 24) { if (s[i] != '-') return 0; }
        else if (!isxdigit((unsigned char)s[i])) return 0;
    }
    return 1;
}

static FILE *open_list(void)
{
    char path[4096];
    const char *file = getenv("MSI_PRODUCTS");
    if (!file || !*file) {
        snprintf(path, sizeof path, "%s/.msi/products", getenv("HOME") ? getenv("HOME") : "");
        file = path;
    }
    return fopen(file, "r");
}

/* Reads the next product line into its fields; returns the number of fields, 0 at the end. */
static int next_product(FILE *f, char *line, size_t size, char **fields, int max)
{
    while (fgets(line, (int)size, f)) {
        line[strcspn(line, "\r\n")] = '\0';
        if (line[0] == '#' || line[0] == '\0') continue;
        int n = 0;
        for (char *p = strtok(line, "\t"); p && n < max; p = strtok(NULL, "\t")) fields[n++] = p;
        if (n >= 2) return n;
    }
    return 0;
}

uint32_t MsiEnumRelatedProducts(const WCHAR *upgradeCode, uint32_t reserved, uint32_t index, WCHAR *product)
{
    char code[256], line[8192], *fields[64];
    to_utf8(upgradeCode, code, sizeof code);
    if (!is_guid(code) || reserved != 0 || !product) return ERROR_INVALID_PARAMETER;
    FILE *f = open_list();
    uint32_t found = 0;
    if (f) {
        while (next_product(f, line, sizeof line, fields, 64)) {
            if (strcasecmp(fields[0], code) != 0) continue;
            if (found++ == index) {
                size_t n = to_utf16(fields[1], product, 38);
                product[n < 38 ? n : 38] = 0;
                fclose(f);
                return ERROR_SUCCESS;
            }
        }
        fclose(f);
    }
    return ERROR_NO_MORE_ITEMS;
}

uint32_t MsiGetProductInfo(const WCHAR *productCode, const WCHAR *property, WCHAR *value, uint32_t *valueLength)
{
    char code[256], name[256], line[8192], *fields[64];
    to_utf8(productCode, code, sizeof code);
    to_utf8(property, name, sizeof name);
    if (!is_guid(code) || !property || (value && !valueLength)) return ERROR_INVALID_PARAMETER;
    FILE *f = open_list();
    if (!f) return ERROR_UNKNOWN_PRODUCT;
    int n;
    while ((n = next_product(f, line, sizeof line, fields, 64)) != 0) {
        if (strcasecmp(fields[1], code) != 0) continue;
        fclose(f);
        size_t len = strlen(name);
        for (int i = 2; i < n; i++) {
            if (strncmp(fields[i], name, len) != 0 || fields[i][len] != '=') continue;
            const char *text = fields[i] + len + 1;
            size_t need = to_utf16(text, NULL, 0);
            if (!value) { if (valueLength) *valueLength = (uint32_t)need; return ERROR_SUCCESS; }
            if (need >= *valueLength) {
                if (*valueLength > 0) { to_utf16(text, value, *valueLength - 1); value[*valueLength - 1] = 0; }
                *valueLength = (uint32_t)need;
                return ERROR_MORE_DATA;
            }
            to_utf16(text, value, need);
            value[need] = 0;
            *valueLength = (uint32_t)need;
            return ERROR_SUCCESS;
        }
        return ERROR_UNKNOWN_PROPERTY;
    }
    fclose(f);
    return ERROR_UNKNOWN_PRODUCT;
}
