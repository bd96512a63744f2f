/*
 * Stand-in for the one Windows call of user32.dll that MainForm makes. Mono on Linux has no
 * user32.dll; the program's .config maps it to this library. There are no device notifications
 * here: it hands back a non-null handle and does nothing else.
 */
#include <stdint.h>

void *RegisterDeviceNotification(void *recipient, void *filter, int32_t flags)
{
	(void)filter;
	(void)flags;
	return recipient ? recipient : (void *)1;
}
