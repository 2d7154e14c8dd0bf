/*
 * Stand-in for TSUtils.dll, the thin client's own library, which exists only on the device.
 * BaseStep imports MakeFullScreen and KillAltiris from it; Mono finds this file's build,
 * libTSUtils.so, beside the program. Nothing here touches the device or its management
 * agent: each call prints what the device would have done.
 */
#include <stdio.h>

void MakeFullScreen(void)
{
	printf("MakeFullScreen: the thin client would switch the wizard to full screen\n");
	fflush(stdout);
}

short KillAltiris(void)
{
	printf("KillAltiris: the thin client would stop its management agent\n");
	fflush(stdout);
	return 0;
}
