/*
 * Stand-in for the Windows messenger call NetMessageBufferSend (netapi32.dll) that the core's net send action
 * (ServerSentinelCore, ActionNotificationNetSend) calls through P/Invoke. Nothing goes over the network: each message is
 * appended to a spool file, so a test or a user can read what would have popped up on which computer.
 * Spool file: path from the environment variable NETSEND_SPOOL, else /tmp/netsend.spool. One record a message:
 *     <to> <- <from>: <message>
 * Returns 0 (NERR_Success), or 2136 (NERR_NetworkError) when the spool cannot be written.
 * Built by the normal build (target BuildNetSendStandIn in ServerSentinelCore's project) into libnetsend.so;
 * ServerSentinelCore.dll.config maps netapi32.dll's NetMessageBufferSend to it for Mono.
 */
#include <stdio.h>
#include <stdlib.h>

typedef unsigned short wchar16;

/* writes a NUL-terminated UTF-16 string as UTF-8 */
static void put_utf16(FILE *f, const wchar16 *s)
{
    for (; s && *s; s++) {
        unsigned long c = *s;
        if (c >= 0xD800 && c < 0xDC00 && s[1] >= 0xDC00 && s[1] < 0xE000) {
            c = 0x10000 + ((c - 0xD800) << 10) + (s[1] - 0xDC00);
            s++;
        }
        if (c < 0x80) fputc((int)c, f);
        else if (c < 0x800) { fputc(0xC0 | (c >> 6), f); fputc(0x80 | (c & 0x3F), f); }
        else if (c < 0x10000) { fputc(0xE0 | (c >> 12), f); fputc(0x80 | ((c >> 6) & 0x3F), f); fputc(0x80 | (c & 0x3F), f); }
        else { fputc(0xF0 | (c >> 18), f); fputc(0x80 | ((c >> 12) & 0x3F), f); fputc(0x80 | ((c >> 6) & 0x3F), f); fputc(0x80 | (c & 0x3F), f); }
    }
}

int NetMessageBufferSend(const wchar16 *servername, const wchar16 *msgname, const wchar16 *fromname, const wchar16 *buf, int buflen)
{
    const char *path = getenv("NETSEND_SPOOL");
    FILE *f = fopen(path && *path ? path : "/tmp/netsend.spool", "a");
    (void)servername;
    (void)buflen;
    if (!f)
        return 2136;
    put_utf16(f, msgname);
    fputs(" <- ", f);
    put_utf16(f, fromname);
    fputs(": ", f);
    put_utf16(f, buf);
    fputc('\n', f);
    return fclose(f) == 0 ? 0 : 2136;
}
