/* Stand-in for StudioDataProtection.dll, the native library that protects the database gateway's
   connection strings (007). It protects nothing and decodes nothing: DPDeobfuscate and DPUnprotect
   copy the text through unchanged, DPIsEnabled answers 0 (no protection set up), DPInitialize
   accepts its folder and DPConfigure, the native settings dialog, does nothing.
   Strings are UTF-16, as Mono passes CharSet.Unicode. */
#include <stdint.h>

typedef uint16_t wchar16;

int DPInitialize(int wndParent, const wchar16 *dataProtectionFilePath, int showDialog)
{
    return dataProtectionFilePath != 0;
}

int DPConfigure(void *wndParent)
{
    return 0;
}

int DPIsEnabled(void)
{
    return 0;
}

/* Copies at most max - 1 characters and the terminator. */
static wchar16 *copy_through(const wchar16 *in, wchar16 *out, int max)
{
    int i = 0;
    if (max <= 0)
        return out;
    for (; in[i] && i < max - 1; i++)
        out[i] = in[i];
    out[i] = 0;
    return out;
}

wchar16 *DPUnprotect(const wchar16 *encrypted, wchar16 *decrypted, int max)
{
    return copy_through(encrypted, decrypted, max);
}

wchar16 *DPDeobfuscate(const wchar16 *encrypted, wchar16 *decrypted, int max)
{
    return copy_through(encrypted, decrypted, max);
}
