/* Stand-in for the Windows API calls that the libraries make (user32 SendMessageW and
 * DestroyIcon, ws2_32 WSAStartup and WSACleanup). There is no Windows here: every function does nothing and
 * returns 0, which is success for the Winsock calls. The build compiles this file into
 * libuser32.dll.so and libws2_32.dll.so, the names Mono looks for beside the assemblies. */
int SendMessageW(void *hWnd, unsigned int msg, void *wParam, void *lParam) { return 0; }
int DestroyIcon(void *hIcon) { return 0; }
int WSAStartup(unsigned short version, void *data) { return 0; }
int WSACleanup(void) { return 0; }
