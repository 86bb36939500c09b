/* Stand-in for Windows' Shlwapi, which these machines lack: AssocQueryStringW for ASSOCSTR_COMMAND,
 * for LibX.Win32.ApplicationInformation under Mono, which loads it as libShlwapi.so. The open
 * command of each extension comes from the UTF-8 file named by SHLWAPI_ASSOCIATIONS, a line each:
 * the extension, a space, then the command, e.g. .txt "C:\Program Files\Editor\editor.exe" "%1" */
#define _GNU_SOURCE
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define S_OK 0
#define S_FALSE 1
#define E_POINTER ((int32_t)0x80004003)
#define NO_ASSOCIATION ((int32_t)0x80070483) /* HRESULT_FROM_WIN32(ERROR_NO_ASSOCIATION) */
#define ASSOCSTR_COMMAND 1

/* UTF-8 to UTF-16; out has room for strlen(text) + 1 units. Returns the units written before NUL. */
static size_t widen(const char *text, uint16_t *out)
{
    size_t n = 0;
    while (*text) {
        unsigned char c = (unsigned char)*text++;
        uint32_t code = c < 0x80 ? c : c >= 0xF0 ? c & 7u : c >= 0xE0 ? c & 15u : c & 31u;
        int more = c < 0x80 ? 0 : c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : 1;
        while (more-- > 0 && (*text & 0xC0) == 0x80)
            code = code << 6 | (*text++ & 0x3F);
        if (code >= 0x10000) {
            code -= 0x10000;
            out[n++] = (uint16_t)(0xD800 | code >> 10);
            code = 0xDC00 | (code & 0x3FF);
        }
        out[n++] = (uint16_t)code;
    }
    out[n] = 0;
    return n;
}

static uint16_t lower(uint16_t c) { return c >= 'A' && c <= 'Z' ? c + 32 : c; }

/* Extensions compare as Windows compares them, without regard to case. */
static int same(const uint16_t *extension, size_t length, const uint16_t *assoc)
{
    for (size_t i = 0; i < length; i++)
        if (lower(extension[i]) != lower(assoc[i]))
            return 0;
    return assoc[length] == 0;
}

int32_t AssocQueryStringW(int32_t flags, int32_t str, const uint16_t *pszAssoc, const uint16_t *pszExtra,
                          uint16_t *pszOut, uint32_t *pcchOut)
{
    (void)flags;
    (void)pszExtra;
    if (pszOut && *pcchOut > 0)
        pszOut[0] = 0;
    const char *name = getenv("SHLWAPI_ASSOCIATIONS");
    FILE *file = str == ASSOCSTR_COMMAND && pszAssoc && name ? fopen(name, "r") : NULL;
    if (!file)
        return NO_ASSOCIATION;

    int32_t result = NO_ASSOCIATION;
    char *line = NULL;
    size_t size = 0;
    while (result == NO_ASSOCIATION && getline(&line, &size, file) > 0) {
        line[strcspn(line, "\r\n")] = 0;
        uint16_t *wide = malloc((strlen(line) + 1) * sizeof *wide);
        size_t length = widen(line, wide), space = 0;
        while (space < length && wide[space] != ' ')
            space++;
        if (space < length && same(wide, space, pszAssoc)) {
            /* The command with its terminating NUL. */
            uint32_t needed = (uint32_t)(length - space);
            if (!pszOut)
                result = S_FALSE;
            else if (*pcchOut < needed)
                result = E_POINTER;
            else {
                memcpy(pszOut, wide + space + 1, needed * sizeof *wide);
                result = S_OK;
            }
            *pcchOut = needed;
        }
        free(wide);
    }
    free(line);
    fclose(file);
    return result;
}
