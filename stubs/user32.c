/*
 * Stand-in for the Windows desktop's User32.dll, built as libUser32.so: it is not Windows'
 * code. Only the functions FTPUploader calls, done on this machine's X display:
 * the clipboard through xclip's CLIPBOARD selection, global hotkeys through XGrabKey.
 */
#include <X11/Xlib.h>
#include <X11/keysym.h>
#include <dirent.h>
#include <fcntl.h>
#include <pthread.h>
#include <poll.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define CF_UNICODETEXT 13
#define CF_HDROP 15
#define WM_HOTKEY 0x0312
#define MAX_HOTKEYS 64

static Display *display;

int OpenClipboard(void *owner) { return 1; }
int EmptyClipboard(void) { return 1; }
int CloseClipboard(void) { return 1; }

static Display *openDisplay(void);
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static Window clipboardOwner(void)
{
    Window owner;
    pthread_mutex_lock(&lock);
    owner = XGetSelectionOwner(display, XInternAtom(display, "CLIPBOARD", False));
    pthread_mutex_unlock(&lock);
    return owner;
}

/* xclip stays in the background while it holds the selection: it must not keep this process's
 * files and sockets (an FTP connection) open, so they are closed on exec. */
static void closeOnExec(void)
{
    DIR *fds = opendir("/proc/self/fd");
    struct dirent *entry;
    if (!fds)
        return;
    while ((entry = readdir(fds)))
        if (atoi(entry->d_name) > 2)
            fcntl(atoi(entry->d_name), F_SETFD, FD_CLOEXEC);
    closedir(fds);
}

/* hMem holds NUL-terminated UTF-16 text; xclip is handed it as UTF-8. */
void *SetClipboardData(unsigned format, void *hMem)
{
    const uint16_t *s = hMem;
    Window before = None;
    FILE *xclip;
    if (format != CF_UNICODETEXT || !hMem)
        return NULL;
    if (openDisplay())
        before = clipboardOwner();
    closeOnExec();
    xclip = popen("xclip -selection clipboard -i >/dev/null 2>&1", "w");
    if (!xclip)
        return NULL;
    for (; *s; s++) {
        unsigned c = *s;
        if (c >= 0xD800 && c < 0xDC00 && s[1] >= 0xDC00 && s[1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (*++s - 0xDC00);
        if (c < 0x80)
            fputc(c, xclip);
        else if (c < 0x800)
            fprintf(xclip, "%c%c", 0xC0 | c >> 6, 0x80 | (c & 0x3F));
        else if (c < 0x10000)
            fprintf(xclip, "%c%c%c", 0xE0 | c >> 12, 0x80 | (c >> 6 & 0x3F), 0x80 | (c & 0x3F));
        else
            fprintf(xclip, "%c%c%c%c", 0xF0 | c >> 18, 0x80 | (c >> 12 & 0x3F), 0x80 | (c >> 6 & 0x3F), 0x80 | (c & 0x3F));
    }
    pclose(xclip);
    /* xclip takes the selection once it is in the background: wait for that, 1 s at most. */
    for (int i = 0; display && i < 100 && clipboardOwner() == before; i++)
        usleep(10000);
    return hMem;
}

int IsClipboardFormatAvailable(unsigned format)
{
    char line[256];
    int found = 0;
    FILE *xclip;
    if (format != CF_HDROP)
        return 0;
    xclip = popen("xclip -o -selection clipboard -t TARGETS 2>/dev/null", "r");
    if (!xclip)
        return 0;
    while (fgets(line, sizeof line, xclip))
        if (strncmp(line, "text/uri-list", 13) == 0)
            found = 1;
    pclose(xclip);
    return found;
}

/* The files of the selection's text/uri-list, as local paths, one a line: what DragQueryFile reads. */
static char *drop;

void *GetClipboardData(unsigned format)
{
    char line[4096];
    size_t used = 0;
    FILE *xclip;
    if (format != CF_HDROP)
        return NULL;
    xclip = popen("xclip -o -selection clipboard -t text/uri-list 2>/dev/null", "r");
    if (!xclip)
        return NULL;
    free(drop);
    drop = calloc(1, 1);
    while (fgets(line, sizeof line, xclip)) {
        char *in = line, *out;
        if (strncmp(in, "file://", 7) != 0)
            continue;
        in = strchr(in + 7, '/');
        if (!in)
            continue;
        drop = realloc(drop, used + strlen(in) + 2);
        for (out = drop + used; *in && *in != '\r' && *in != '\n'; in++) {
            unsigned byte;
            if (*in == '%' && sscanf(in + 1, "%2x", &byte) == 1) {
                *out++ = (char)byte;
                in += 2;
            } else {
                *out++ = *in;
            }
        }
        *out++ = '\n';
        *out = 0;
        used = out - drop;
    }
    pclose(xclip);
    return drop;
}

/* Hotkeys: grabbed on the root window through a display connection of our own; a thread
 * waits for them and sends hWnd the ClientMessage that Mono's Windows Forms posts as a message. */
static struct { int id; void *hwnd; KeyCode code; unsigned mods; } hotkeys[MAX_HOTKEYS];
static int (*previousHandler)(Display *, XErrorEvent *);
static int grabFailed;

static int onError(Display *d, XErrorEvent *e)
{
    if (d != display)
        return previousHandler ? previousHandler(d, e) : 0;
    grabFailed = 1;
    return 0;
}

static void *waitForHotkeys(void *unused)
{
    struct pollfd fd = { ConnectionNumber(display), POLLIN, 0 };
    for (;;) {
        pthread_mutex_lock(&lock);
        while (XPending(display)) {
            XEvent event;
            XNextEvent(display, &event);
            if (event.type != KeyPress)
                continue;
            for (int i = 0; i < MAX_HOTKEYS; i++) {
                if (!hotkeys[i].id || hotkeys[i].code != event.xkey.keycode
                    || hotkeys[i].mods != (event.xkey.state & (ShiftMask | ControlMask | Mod1Mask)))
                    continue;
                XEvent post = { 0 };
                post.xclient.type = ClientMessage;
                post.xclient.window = (Window)hotkeys[i].hwnd;
                post.xclient.message_type = XInternAtom(display, "_SWF_PostMessageAtom", False);
                post.xclient.format = 32;
                post.xclient.data.l[0] = (long)hotkeys[i].hwnd;
                post.xclient.data.l[1] = WM_HOTKEY;
                post.xclient.data.l[2] = hotkeys[i].id;
                XSendEvent(display, post.xclient.window, False, 0, &post);
                XFlush(display);
            }
        }
        pthread_mutex_unlock(&lock);
        poll(&fd, 1, 100);
    }
    return NULL;
}

/* The stand-in's own display connection, opened once, with the thread that waits for hotkeys. */
static Display *openDisplay(void)
{
    pthread_t thread;
    if (!display && (display = XOpenDisplay(NULL))) {
        previousHandler = XSetErrorHandler(onError);
        pthread_create(&thread, NULL, waitForHotkeys, NULL);
    }
    return display;
}

/* modifiers: MOD_ALT 1, MOD_CONTROL 2, MOD_SHIFT 4; vk: a letter's or digit's code is its ASCII capital. */
int RegisterHotKey(void *hWnd, int id, unsigned modifiers, unsigned vk)
{
    int slot = -1;
    if (!openDisplay())
        return 0;
    for (int i = 0; i < MAX_HOTKEYS && slot < 0; i++)
        if (!hotkeys[i].id)
            slot = i;
    if (slot < 0)
        return 0;
    pthread_mutex_lock(&lock);
    hotkeys[slot].code = XKeysymToKeycode(display, vk >= 'A' && vk <= 'Z' ? vk + 32 : vk);
    hotkeys[slot].mods = (modifiers & 1 ? Mod1Mask : 0) | (modifiers & 2 ? ControlMask : 0) | (modifiers & 4 ? ShiftMask : 0);
    grabFailed = 0;
    XGrabKey(display, hotkeys[slot].code, hotkeys[slot].mods, DefaultRootWindow(display), False, GrabModeAsync, GrabModeAsync);
    XSync(display, False);
    if (!grabFailed && hotkeys[slot].code) {
        hotkeys[slot].id = id;
        hotkeys[slot].hwnd = hWnd;
    }
    pthread_mutex_unlock(&lock);
    return hotkeys[slot].id == id;
}

int UnregisterHotKey(void *hWnd, int id)
{
    int done = 0;
    if (!display)
        return 0;
    pthread_mutex_lock(&lock);
    for (int i = 0; i < MAX_HOTKEYS; i++) {
        if (hotkeys[i].id != id || hotkeys[i].hwnd != hWnd)
            continue;
        XUngrabKey(display, hotkeys[i].code, hotkeys[i].mods, DefaultRootWindow(display));
        XFlush(display);
        hotkeys[i].id = 0;
        done = 1;
    }
    pthread_mutex_unlock(&lock);
    return done;
}
