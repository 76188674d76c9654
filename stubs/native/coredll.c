/* Stand-in for the phone's coredll.dll: only CeSetUserNotificationEx, the device's notification
   queue. Each request to start an application is printed and added as a line to the file that
   STUB_NOTIFICATIONS names: application, arguments, start time. Returns a non-zero handle. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>

typedef struct {
    uint16_t year, month, day_of_week, day, hour, minute, second, milliseconds;
} SYSTEMTIME;

typedef struct {
    uint32_t size, type, event;
    const uint16_t *application, *arguments;
    SYSTEMTIME start, end;
} CE_NOTIFICATION_TRIGGER;

/* Writes a UTF-16 string as UTF-8. */
static void put_text(FILE *out, const uint16_t *text)
{
    for (; text && *text; text++) {
        unsigned c = *text;
        if (c < 0x80) fputc(c, out);
        else if (c < 0x800) fprintf(out, "%c%c", 0xC0 | c >> 6, 0x80 | (c & 0x3F));
        else fprintf(out, "%c%c%c", 0xE0 | c >> 12, 0x80 | (c >> 6 & 0x3F), 0x80 | (c & 0x3F));
    }
}

static void put_request(FILE *out, const CE_NOTIFICATION_TRIGGER *trigger)
{
    put_text(out, trigger->application);
    fputc('\t', out);
    put_text(out, trigger->arguments);
    fprintf(out, "\t%04u-%02u-%02u %02u:%02u:%02u\n", trigger->start.year, trigger->start.month,
            trigger->start.day, trigger->start.hour, trigger->start.minute, trigger->start.second);
}

void *CeSetUserNotificationEx(void *notification, const CE_NOTIFICATION_TRIGGER *trigger, const void *user)
{
    static uintptr_t handles;
    const char *path = getenv("STUB_NOTIFICATIONS");
    (void)notification;
    (void)user;

    printf("coredll: run at time: ");
    put_request(stdout, trigger);
    fflush(stdout);
    if (path && *path) {
        FILE *queue = fopen(path, "a");
        if (!queue) return NULL;
        put_request(queue, trigger);
        fclose(queue);
    }
    return (void *)++handles;
}
