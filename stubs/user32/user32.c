/*
 * Stand-in for user32.dll (FindWindow, SendMessage), because the Windows window manager does not
 * exist here: the program runs under Mono on X11. Mapped by the dllmap in dashboard.exe.config.
 * FindWindow looks for the top-level X window with the title and returns its child, the client
 * window that Mono's WinForms gives out as Control.Handle. SendMessage posts a ClientMessage of
 * type _SWF_PostMessageAtom, which Mono's X11 driver hands to that control's WndProc. Unlike the
 * real SendMessage it does not wait for the message to be handled.
 */
#include <string.h>
#include <X11/Xlib.h>
#include <X11/Xatom.h>

static Display *pDisplay = NULL;

static Display *GetDisplay(void)
{
	if (pDisplay == NULL)
		pDisplay = XOpenDisplay(NULL);
	return pDisplay;
}

/* Windows may vanish while the tree is walked: their errors are ignored. */
static int IgnoreErrors(Display *d, XErrorEvent *e)
{
	return 0;
}

static int HasTitle(Display *d, Window w, const char *strTitle)
{
	Atom aType;
	int nFormat;
	unsigned long nItems, nAfter;
	unsigned char *pData = NULL;
	char *strName = NULL;
	int bMatch = 0;

	if (XGetWindowProperty(d, w, XInternAtom(d, "_NET_WM_NAME", False), 0, 1024, False,
		XInternAtom(d, "UTF8_STRING", False), &aType, &nFormat, &nItems, &nAfter, &pData) == Success && pData != NULL)
	{
		bMatch = strcmp((char *)pData, strTitle) == 0;
		XFree(pData);
	}
	if (!bMatch && XFetchName(d, w, &strName) && strName != NULL)
	{
		bMatch = strcmp(strName, strTitle) == 0;
		XFree(strName);
	}
	return bMatch;
}

static Window FindTitled(Display *d, Window w, const char *strTitle)
{
	Window wRoot, wParent, *pChildren = NULL, wFound = 0;
	unsigned int nChildren = 0, i;

	if (!XQueryTree(d, w, &wRoot, &wParent, &pChildren, &nChildren))
		return 0;
	if (HasTitle(d, w, strTitle))
		wFound = nChildren > 0 ? pChildren[0] : w;
	for (i = 0; wFound == 0 && i < nChildren; i++)
		wFound = FindTitled(d, pChildren[i], strTitle);
	if (pChildren != NULL)
		XFree(pChildren);
	return wFound;
}

/* FindWindow(className, windowName): the class name is not used (callers pass null). */
unsigned int FindWindow(const char *strClass, const char *strTitle)
{
	Display *d = GetDisplay();
	XErrorHandler ehOld;
	Window wFound;

	if (d == NULL || strTitle == NULL)
		return 0;
	ehOld = XSetErrorHandler(IgnoreErrors);
	wFound = FindTitled(d, DefaultRootWindow(d), strTitle);
	XSync(d, False);
	XSetErrorHandler(ehOld);
	return (unsigned int)wFound;
}

int SendMessage(unsigned int hwnd, int nMsg, int wParam, int lParam)
{
	Display *d = GetDisplay();
	XErrorHandler ehOld;
	XEvent ev;

	if (d == NULL || hwnd == 0)
		return 0;
	memset(&ev, 0, sizeof(ev));
	ev.xclient.type = ClientMessage;
	ev.xclient.display = d;
	ev.xclient.window = hwnd;
	ev.xclient.message_type = XInternAtom(d, "_SWF_PostMessageAtom", False);
	ev.xclient.format = 32;
	ev.xclient.data.l[0] = hwnd;
	ev.xclient.data.l[1] = nMsg;
	ev.xclient.data.l[2] = wParam;
	ev.xclient.data.l[3] = lParam;
	ehOld = XSetErrorHandler(IgnoreErrors);
	XSendEvent(d, hwnd, False, NoEventMask, &ev);
	XSync(d, False);
	XSetErrorHandler(ehOld);
	return 0;
}
