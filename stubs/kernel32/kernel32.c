/* Stands in for kernel32.dll's AttachConsole, which Program.cs calls for "/e" so that Functions.Echo
 * reaches the launching console. Here the program already writes to the console it was started from,
 * so attaching succeeds at once. build.sh makes libkernel32.so. Mono's own config maps kernel32.dll to
 * the process itself ("__Internal"), so the library is loaded with LD_PRELOAD beside the pty shim. */
int AttachConsole(int dwProcessId)
{
	(void)dwProcessId;
	return 1;
}
