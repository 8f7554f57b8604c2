/*
 * Stand-in for user32.dll, which Mono does not have: the three system-menu calls that
 * DriverDWForm_Load makes, built into libuser32.so beside DriverDW.exe. It draws no menu;
 * each window's system menu only keeps count of the items inserted into it.
 */
#include <stddef.h>

#define MAX_MENUS 64

static void *menus[MAX_MENUS];
static int counts[MAX_MENUS];
static int used;

/* The menu of a window is known by the window's handle; a new one starts empty. */
static int find_menu(void *hMenu)
{
	int i;
	for (i = 0; i < used; i++)
		if (menus[i] == hMenu) return i;
	if (hMenu == NULL || used == MAX_MENUS) return -1;
	menus[used] = hMenu;
	counts[used] = 0;
	return used++;
}

void *GetSystemMenu(void *hWnd, int bRevert)
{
	int i = find_menu(hWnd);
	if (!bRevert) return hWnd;
	if (i >= 0) counts[i] = 0;
	return NULL;
}

int GetMenuItemCount(void *hMenu)
{
	int i = find_menu(hMenu);
	return i < 0 ? -1 : counts[i];
}

int InsertMenu(void *hMenu, unsigned uPosition, unsigned uFlags, unsigned uIDNewItem, const char *lpNewItem)
{
	int i = find_menu(hMenu);
	if (i < 0 || uPosition > (unsigned)counts[i]) return 0;
	counts[i]++;
	return 1;
}
