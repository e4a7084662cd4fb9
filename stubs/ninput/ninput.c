/* Stand-in for ninput.dll, the Windows interaction context (the touch and pen gesture recognizer). It
 * answers as a machine with no touch input: an interaction context can be created, configured, given
 * its output callback and destroyed, but no pointer frames ever reach it, so it recognizes no gesture
 * and never calls the callback. */
#include <stdint.h>
#include <stdlib.h>

#define S_OK 0
#define E_POINTER ((int32_t)0x80004003)
#define E_INVALIDARG ((int32_t)0x80070057)
#define E_OUTOFMEMORY ((int32_t)0x8007000E)

/* INTERACTION_ID: NONE, MANIPULATION, TAP, SECONDARY_TAP, HOLD, DRAG, CROSS_SLIDE. */
#define INTERACTION_COUNT 7

typedef void (*output_callback)(void *clientData, const void *output);

typedef struct
{
    int32_t interactionId;
    int32_t enable;
} interaction_configuration;

struct interaction_context
{
    output_callback callback;
    void *clientData;
    int32_t enabled[INTERACTION_COUNT];
};

int32_t CreateInteractionContext(struct interaction_context **context)
{
    if (context == 0)
        return E_POINTER;
    *context = calloc(1, sizeof **context);
    return *context != 0 ? S_OK : E_OUTOFMEMORY;
}

int32_t DestroyInteractionContext(struct interaction_context *context)
{
    if (context == 0)
        return E_INVALIDARG;
    free(context);
    return S_OK;
}

int32_t RegisterOutputCallbackInteractionContext(struct interaction_context *context, output_callback callback, void *clientData)
{
    if (context == 0)
        return E_INVALIDARG;
    context->callback = callback;
    context->clientData = clientData;
    return S_OK;
}

/* Keeps, per interaction, which of its parts (translation, rotation, scaling, inertia, ...) are on. */
int32_t SetInteractionConfigurationInteractionContext(struct interaction_context *context, uint32_t count,
                                                      const interaction_configuration *configuration)
{
    if (context == 0 || (count > 0 && configuration == 0))
        return E_INVALIDARG;
    for (uint32_t i = 0; i < count; i++)
        if (configuration[i].interactionId < 0 || configuration[i].interactionId >= INTERACTION_COUNT)
            return E_INVALIDARG;
    for (uint32_t i = 0; i < count; i++)
        context->enabled[configuration[i].interactionId] = configuration[i].enable;
    return S_OK;
}
