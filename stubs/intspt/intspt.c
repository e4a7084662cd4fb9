/* Stand-in for the native intspt.dll (the runtime's security support library) for Linux: the two
   authentication-history functions, answering from its own user table. The table is a text file named by
   INTSPT_USER_TABLE (default intspt_users.txt in the working folder), one "SID access-level" a line.
   SIDs come back as BSTRs in Mono's layout (a 4-byte byte length before UTF-16 text), which
   Marshal.PtrToStringBSTR reads and Marshal.FreeBSTR frees. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MAX_USERS 256

static int load_table(char sids[][192], short *levels)
{
    const char *path = getenv("INTSPT_USER_TABLE");
    FILE *f = fopen(path && *path ? path : "intspt_users.txt", "r");
    char line[256];
    int n = 0, level;
    if (!f) return -1;
    while (n < MAX_USERS && fgets(line, sizeof line, f))
        if (sscanf(line, "%191s %d", sids[n], &level) == 2 && sids[n][0] != '#') levels[n++] = (short)level;
    fclose(f);
    return n;
}

static void *to_bstr(const char *text)
{
    uint32_t len = (uint32_t)strlen(text);
    char *block = malloc(4 + len * 2 + 2);
    uint16_t *chars = (uint16_t *)(block + 4);
    memcpy(block, &(uint32_t){ len * 2 }, 4);
    for (uint32_t i = 0; i < len; i++) chars[i] = (unsigned char)text[i];
    chars[len] = 0;
    return chars;
}

/* Nonzero when the table was read; count receives its number of users. */
int GetAuthenticationHistoryRecordsCount(int *count)
{
    static char sids[MAX_USERS][192];
    static short levels[MAX_USERS];
    int n = load_table(sids, levels);
    if (n < 0) return 0;
    *count = n;
    return 1;
}

/* Fills up to *count SIDs (as BSTRs) and their access levels, and sets *count to the number filled. */
int GetAuthenticationHistoryRecords(void **sids_out, short *levels_out, int *count)
{
    static char sids[MAX_USERS][192];
    static short levels[MAX_USERS];
    int n = load_table(sids, levels);
    if (n < 0) return 0;
    if (n > *count) n = *count;
    for (int i = 0; i < n; i++) {
        sids_out[i] = to_bstr(sids[i]);
        levels_out[i] = levels[i];
    }
    *count = n;
    return 1;
}
