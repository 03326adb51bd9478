/* NativeUtils: file helpers that ReportTask calls through DllImport. */
#include <stdint.h>
#include <stdlib.h>
#include <sys/stat.h>

/* Turns a UTF-16 string, as CharSet.Unicode hands it over, into a new UTF-8 string. */
static char *to_utf8(const uint16_t *s)
{
    size_t n = 0, i = 0, o = 0;
    while (s[n]) n++;
    char *out = malloc(n * 3 + 1);
    if (!out) return NULL;
    for (i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) out[o++] = (char)c;
        else if (c < 0x800) { out[o++] = 0xC0 | (c >> 6); out[o++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { out[o++] = 0xE0 | (c >> 12); out[o++] = 0x80 | ((c >> 6) & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
        else { out[o++] = 0xF0 | (c >> 18); out[o++] = 0x80 | ((c >> 12) & 0x3F); out[o++] = 0x80 | ((c >> 6) & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
    }
    out[o] = 0;
    return out;
}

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
