/*
 * Stand-in for hpwblib.dll, the thin client's own library, which exists only on the device.
 * BaseStep imports HpReboot from it; Mono finds this file's build, libhpwblib.so, beside the
 * program. It reboots nothing: it prints what the device would have done.
 */
#include <stdio.h>

void HpReboot(void)
{
	printf("HpReboot: the thin client would reboot now; nothing was rebooted\n");
	fflush(stdout);
}
