/* Stand-in for the shell32 function SHGetSpecialFolderPath that 072 CompleteInstall imports, for Linux.
   The folder comes from the environment as on Windows: CSIDL_SYSTEMX86 is %SystemRoot%\SysWOW64 (a
   64-bit system's 32-bit system folder). Without SystemRoot, or for another folder, it fails with
   FALSE and an empty path. */
#include <stdio.h>
#include <stdlib.h>

#define CSIDL_SYSTEMX86 0x29
#define MAX_PATH 260

int SHGetSpecialFolderPath(void *hwndOwner, char *lpszPath, int nFolder, int fCreate)
{
    const char *root = getenv("SystemRoot");
    lpszPath[0] = '\0';
    if (nFolder != CSIDL_SYSTEMX86 || root == NULL || root[0] == '\0')
        return 0;
    if (snprintf(lpszPath, MAX_PATH, "%s/SysWOW64", root) >= MAX_PATH) {
        lpszPath[0] = '\0';
        return 0;
    }
    return 1;
}
