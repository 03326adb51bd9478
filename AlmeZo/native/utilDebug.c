/* utilDebug: the native log writer that utilDebug.cs of AlmeZo.dll and of AlmeZo.Diagnostics.dll
   calls. Each call appends one line to utilDebug.log in the current folder: time, category,
   location, message. */
#include <stdio.h>
#include <string.h>
#include <time.h>
#include "utf16.h"

void DebugLogEx_DotNET(int32_t category, const uint16_t *file, int32_t line,
                       const uint16_t *format, const uint16_t *log)
{
    char *loc = to_utf8(file), *fmt = to_utf8(format), *msg = to_utf8(log);
    FILE *f = fopen("utilDebug.log", "a");
    if (f && loc && fmt && msg) {
        char stamp[32];
        time_t now = time(NULL);
        strftime(stamp, sizeof stamp, "%Y-%m-%d %H:%M:%S", localtime(&now));
        fprintf(f, "%s [%d] %s:%d ", stamp, category, loc, line);
        /* The format holds one %s, which stands for the message. */
        char *s = strstr(fmt, "%s");
        if (s) {
            fwrite(fmt, 1, s - fmt, f);
            fputs(msg, f);
            fputs(s + 2, f);
        } else
            fputs(fmt, f);
        fputc('\n', f);
    }
    if (f) fclose(f);
    free(loc);
    free(fmt);
    free(msg);
}
