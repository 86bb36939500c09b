/* Stand-in for Windows' user32, which these machines lack: GetWindowPlacement and
 * SetWindowPlacement, for LibX.Win32.WindowManager under Mono, which loads it as libuser32.so.
 * It keeps the placement last set for each window handle, as Windows keeps one for each window;
 * a handle never set gives a zeroed placement. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef struct { int32_t x, y; } POINT;
typedef struct { int32_t left, top, right, bottom; } RECT;
typedef struct {
    int32_t length, flags, showCmd;
    POINT minPosition, maxPosition;
    RECT normalPosition;
} WINDOWPLACEMENT;

typedef struct Window {
    void *handle;
    WINDOWPLACEMENT placement;
    struct Window *next;
} Window;

static Window *windows;

static Window *find(void *handle)
{
    for (Window *window = windows; window; window = window->next)
        if (window->handle == handle)
            return window;
    return NULL;
}

int32_t SetWindowPlacement(void *hWnd, const WINDOWPLACEMENT *placement)
{
    Window *window = find(hWnd);
    if (!window) {
        window = calloc(1, sizeof *window);
        window->handle = hWnd;
        window->next = windows;
        windows = window;
    }
    window->placement = *placement;
    return 1;
}

int32_t GetWindowPlacement(void *hWnd, WINDOWPLACEMENT *placement)
{
    Window *window = find(hWnd);
    if (window)
        *placement = window->placement;
    else
        memset(placement, 0, sizeof *placement);
    return 1;
}
