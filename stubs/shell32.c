/*
 * Stand-in for the Windows desktop's Shell32.dll, built as libShell32.so: it is not Windows'
 * code. hDrop is what the User32 stand-in's GetClipboardData(CF_HDROP) returns: the copied
 * files' local paths, each ended by a newline.
 */
#include <string.h>

unsigned DragQueryFile(const char *hDrop, unsigned iFile, char *lpszFile, unsigned cch)
{
    unsigned n = 0;
    const char *end;
    if (!hDrop)
        return 0;
    for (; (end = strchr(hDrop, '\n')); hDrop = end + 1, n++) {
        unsigned length = end - hDrop;
        if (n != iFile)
            continue;
        if (!lpszFile || cch == 0)
            return length;
        if (length >= cch)
            length = cch - 1;
        memcpy(lpszFile, hDrop, length);
        lpszFile[length] = 0;
        return length;
    }
    return iFile == 0xFFFFFFFF ? n : 0;
}
