/* A stand-in for the user32.dll calls that Core.UI's message dialogs make through Core.Win32's User32, for this
   project: Mono's Windows Forms draws on X11 and has no user32 (Mono sends user32.dll to its libMonoSupportW, which
   holds none of these, so the dialog's constructor threw EntryPointNotFoundException). Core.Win32.dll.config maps
   these five entries here off Windows; the other user32 calls keep Mono's own mapping.
   MessageDialog asks GetForegroundWindow which window was active before it opened, and flashes its owner with
   FlashWindowEx when that was another window; it beeps with MessageBeep when it loads (MessageBoxDialog too), and
   greys its close box through GetSystemMenu/EnableMenuItem when it has no Cancel button. Here the window manager
   owns the active window, the title bar and its close box, and no sound is played: there is no Windows foreground
   window (NULL), no window menu (NULL), a menu item that is not there (-1), a window that was not active before
   the flash (0), and a beep that is taken (TRUE). */
#include <stddef.h>

void *GetForegroundWindow(void)
{
	return NULL;
}

int MessageBeep(unsigned int uType)
{
	(void)uType;
	return 1;
}

void *GetSystemMenu(void *hWnd, int bRevert)
{
	(void)hWnd; (void)bRevert;
	return NULL;
}

int EnableMenuItem(void *hMenu, unsigned int uIDEnableItem, unsigned int uEnable)
{
	(void)hMenu; (void)uIDEnableItem; (void)uEnable;
	return -1;
}

int FlashWindowEx(void *pfwi)
{
	(void)pfwi;
	return 0;
}
