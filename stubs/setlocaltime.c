/* Stand-in for Kernel32's SetLocalTime (the machine's clock is a device these machines can't hand over).
   Leaves the clock alone: writes the SYSTEMTIME it is given to SetLocalTime.txt in the current folder
   and returns success. */
#include <stdio.h>

typedef struct {
    unsigned short wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
} SYSTEMTIME;

int SetLocalTime(const SYSTEMTIME *st)
{
    FILE *f = fopen("SetLocalTime.txt", "w");
    if (!f) return 0;
    fprintf(f, "%04u-%02u-%02u %02u:%02u:%02u.%03u %u\n", st->wYear, st->wMonth, st->wDay,
            st->wHour, st->wMinute, st->wSecond, st->wMilliseconds, st->wDayOfWeek);
    fclose(f);
    return 1;
}
