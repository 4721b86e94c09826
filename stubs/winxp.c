/* Stand-in for Windows XP's version number: loaded with LD_PRELOAD, it overrides uname() and
   sets the release to 5.1.2600, so that Environment.OSVersion under Mono reads 5.1. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <string.h>
#include <sys/utsname.h>

int uname(struct utsname *buf)
{
    int (*real_uname)(struct utsname *) = (int (*)(struct utsname *))dlsym(RTLD_NEXT, "uname");
    int result = real_uname(buf);
    if (result == 0)
        strcpy(buf->release, "5.1.2600");
    return result;
}
