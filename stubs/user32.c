/*
 * Stand-in for Windows' user32, for running WinDockCLR on Linux under Mono: not Windows.
 * Mono binds DllImport("user32.dll") to this libuser32.so beside the executable.
 * It keeps the system switches that SystemParametersInfoW sets and reads, and a desktop with no
 * windows of its own: it remembers what MoveWindow and ShowWindow tell it per window handle and
 * prints each call on standard output. When USER32_EVENTS names a file or FIFO, a thread reads
 * lines "<hwnd> <x> <y>" from it, each one the user releasing that window with the cursor at
 * (x, y), and calls the hooked EVENT_SYSTEM_MOVESIZEEND callback; user32_stub_release does the
 * same for tests.
 */
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <sys/stat.h>

typedef struct { int x, y; } POINT;
typedef struct { int left, top, right, bottom; } RECT;
typedef void (*WINEVENTPROC)(void *hook, unsigned event, void *hwnd, int idObject, int idChild,
                             unsigned idEventThread, unsigned dwmsEventTime);

#define EVENT_SYSTEM_MOVESIZEEND 0x000B
#define SW_MAXIMIZE 3
#define MAX_WINDOWS 256

/* GET and SET actions of the four switches; all on at start. */
static const unsigned get_actions[4] = { 0x82, 0x90, 0x8E, 0x8C };
static const unsigned set_actions[4] = { 0x83, 0x91, 0x8F, 0x8D };
static unsigned switches[4] = { 1, 1, 1, 1 };

static struct { void *hwnd; RECT rect; int zoomed; } windows[MAX_WINDOWS];
static POINT cursor;
static WINEVENTPROC hook_proc;
static pthread_t events_thread;
static int events_started;

int SystemParametersInfoW(unsigned uiAction, unsigned uiParam, void *pvParam, unsigned fWinIni)
{
    for (int i = 0; i < 4; i++) {
        if (uiAction == set_actions[i]) {
            switches[i] = uiParam;
            return 1;
        }
        if (uiAction == get_actions[i]) {
            *(int *)pvParam = (int)switches[i];
            return 1;
        }
    }
    return 0;
}

/* The slot of a window handle, taking a free one for a handle not seen before. */
static int window_slot(void *hwnd)
{
    for (int i = 0; i < MAX_WINDOWS; i++) {
        if (windows[i].hwnd == hwnd || windows[i].hwnd == NULL) {
            windows[i].hwnd = hwnd;
            return i;
        }
    }
    return -1;
}

int MoveWindow(void *hwnd, int x, int y, int width, int height, int repaint)
{
    int i = window_slot(hwnd);
    if (i < 0)
        return 0;
    windows[i].rect = (RECT){ x, y, x + width, y + height };
    windows[i].zoomed = 0;
    printf("MoveWindow %lld %d %d %d %d\n", (long long)(size_t)hwnd, x, y, width, height);
    fflush(stdout);
    return 1;
}

int ShowWindow(void *hwnd, int cmd)
{
    int i = window_slot(hwnd);
    if (i < 0)
        return 0;
    windows[i].zoomed = (cmd == SW_MAXIMIZE);
    printf("ShowWindow %lld %d\n", (long long)(size_t)hwnd, cmd);
    fflush(stdout);
    return 1;
}

int GetWindowRect(void *hwnd, RECT *rect)
{
    int i = window_slot(hwnd);
    if (i < 0)
        return 0;
    *rect = windows[i].rect;
    return 1;
}

int IsZoomed(void *hwnd)
{
    int i = window_slot(hwnd);
    return i < 0 ? 0 : windows[i].zoomed;
}

int GetCursorPos(POINT *point)
{
    *point = cursor;
    return 1;
}

/* The user released window hwnd with the cursor at (x, y). */
void user32_stub_release(void *hwnd, int x, int y)
{
    WINEVENTPROC proc = hook_proc;
    cursor.x = x;
    cursor.y = y;
    if (proc != NULL)
        proc((void *)1, EVENT_SYSTEM_MOVESIZEEND, hwnd, 0, 0, 0, 0);
}

static void *read_events(void *path)
{
    struct stat st;
    char line[256];
    long long hwnd;
    int x, y;
    do {
        FILE *f = fopen((const char *)path, "r");
        if (f == NULL)
            return NULL;
        while (fgets(line, sizeof line, f) != NULL) {
            if (sscanf(line, "%lli %d %d", &hwnd, &x, &y) == 3)
                user32_stub_release((void *)(size_t)hwnd, x, y);
        }
        fclose(f);
        /* A FIFO is opened again for the next writer; a plain file is read once. */
    } while (stat((const char *)path, &st) == 0 && S_ISFIFO(st.st_mode));
    return NULL;
}

/* One hook at a time: the stand-in's only caller sets one and removes it before the next. */
void *SetWinEventHook(unsigned eventMin, unsigned eventMax, void *hmod, WINEVENTPROC proc,
                      unsigned idProcess, unsigned idThread, unsigned dwFlags)
{
    const char *path = getenv("USER32_EVENTS");
    hook_proc = proc;
    if (path != NULL && *path != '\0' && !events_started)
        events_started = pthread_create(&events_thread, NULL, read_events, (void *)path) == 0;
    return (void *)1;
}

int UnhookWinEvent(void *hook)
{
    if (hook_proc == NULL)
        return 0;
    hook_proc = NULL;
    return 1;
}
