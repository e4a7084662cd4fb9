/* Stand-in for the native document and translation library IndStudio.dll that 015's wrappers (Helpers) import, for
   Linux. Translation data: a source and a target language and a list of languages in the order they were added.
   A language removed with hide=1 stays in place with m_hide set; hide=0 takes it out of the list, so adding it
   again puts it at the end. The source and target languages are never removed. The layouts match the structs
   in 015's IndStudio.NET namespace. Worksheet, enumerator and server-info data are only freed here. */
#include <stdint.h>
#include <stdlib.h>

typedef struct language {
    uint32_t m_LCID;
    int32_t m_hide;
    struct language *m_next;
} language_t;

typedef struct {
    int32_t m_source;
    int32_t m_target;
    language_t *m_first;
} translation_t;

translation_t *IndTranslationData_new(void)
{
    return calloc(1, sizeof(translation_t));
}

void IndTranslationData_free(translation_t *data)
{
    language_t *next;
    for (language_t *l = data->m_first; l; l = next) {
        next = l->m_next;
        free(l);
    }
    free(data);
}

void IndTranslationData_SetSource(translation_t *data, int32_t source)
{
    data->m_source = source;
}

int32_t IndTranslationData_GetSource(translation_t *data)
{
    return data->m_source;
}

/* Gives the target it replaces. */
int32_t IndTranslationData_SetTarget(translation_t *data, int32_t target)
{
    int32_t previous = data->m_target;
    data->m_target = target;
    return previous;
}

int32_t IndTranslationData_GetTarget(translation_t *data)
{
    return data->m_target;
}

language_t *IndTranslationData_getLanguage(translation_t *data, uint32_t lcid)
{
    for (language_t *l = data->m_first; l; l = l->m_next)
        if (l->m_LCID == lcid)
            return l;
    return NULL;
}

language_t *IndTranslationData_addLanguage(translation_t *data, uint32_t lcid)
{
    language_t **end = &data->m_first;
    while (*end)
        end = &(*end)->m_next;
    *end = calloc(1, sizeof(language_t));
    (*end)->m_LCID = lcid;
    return *end;
}

/* 0 when removed or hidden, -1 when the language is missing or is the source or target. */
int32_t IndTranslationData_removeLanguage(translation_t *data, uint32_t lcid, int32_t hide)
{
    if (lcid == (uint32_t)data->m_source || lcid == (uint32_t)data->m_target)
        return -1;
    for (language_t **l = &data->m_first; *l; l = &(*l)->m_next) {
        if ((*l)->m_LCID == lcid) {
            if (hide) {
                (*l)->m_hide = 1;
            } else {
                language_t *gone = *l;
                *l = gone->m_next;
                free(gone);
            }
            return 0;
        }
    }
    return -1;
}

void IndWorkSheetData_free(void *data)
{
    free(data);
}

void IndStudioDocumentEnumerator_free(void *data)
{
    free(data);
}

void IndOPCUAServerInfoData_free(void *data)
{
    free(data);
}
