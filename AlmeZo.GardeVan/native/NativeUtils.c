/* NativeUtils: file helpers that ReportTask calls through DllImport. */
#include <sys/stat.h>
#include "utf16.h"

/* Sets *bSame when both paths name the same file (same device and inode) and returns 0;
   returns 1 when a path cannot be read, leaving *bSame as it was. */
int IsTheSameFile(const uint16_t *src, const uint16_t *dest, int32_t *bSame)
{
    struct stat a, b;
    char *p = to_utf8(src), *q = to_utf8(dest);
    int rc = (!p || !q || stat(p, &a) != 0 || stat(q, &b) != 0) ? 1 : 0;
    if (rc == 0)
        *bSame = (a.st_dev == b.st_dev && a.st_ino == b.st_ino);
    free(p);
    free(q);
    return rc;
}
