/* Stand-in for the iOS share sheet (not the sheet itself) that iOSHook reaches through
   DllImport("__Internal"): built into lib__Internal.so beside the program, it prints the text it
   would share. */
#include <stdio.h>

void shareText(const char *text) {
  printf("Share sheet: %s\n", text);
  fflush(stdout);
}
