/*
 * Stand-in for the Windows API entries Elrivio.Comm calls through DllImport (wininet.dll
 * InternetGetConnectedState; kernel32.dll _lopen, CloseHandle, GetVolumeInformation), which do not
 * exist under Mono on Linux. Built by 002_ElrivioComm/Elrivio.Comm.csproj into libelriviowin32.so
 * and mapped by <dllmap> in Elrivio.Comm.dll.config. Signatures follow the C# declarations.
 */
#include <fcntl.h>
#include <ifaddrs.h>
#include <net/if.h>
#include <stdint.h>
#include <string.h>
#include <sys/statvfs.h>
#include <unistd.h>

/* true when a non-loopback interface is up and has an address */
int InternetGetConnectedState(int description, int reserved)
{
    struct ifaddrs *list, *ifa;
    int connected = 0;
    if (getifaddrs(&list) != 0)
        return 0;
    for (ifa = list; ifa != NULL; ifa = ifa->ifa_next)
    {
        if (ifa->ifa_addr != NULL && (ifa->ifa_flags & IFF_UP) && !(ifa->ifa_flags & IFF_LOOPBACK))
        {
            connected = 1;
            break;
        }
    }
    freeifaddrs(list);
    return connected;
}

/* opens the file read-write; -1 (HFILE_ERROR) when it cannot be opened */
intptr_t _lopen(const char *path, int mode)
{
    return open(path, O_RDWR);
}

int CloseHandle(intptr_t handle)
{
    return close((int)handle) == 0;
}

/* volume serial from the file system id of the given root; a Windows root ends in '\', dropped here */
int GetVolumeInformation(const char *root, char *volumeName, int volumeNameSize, int *serialNumber,
                         int maxComponentLength, int fileSystemFlags, char *fileSystemName, int fileSystemNameSize)
{
    char path[4096];
    struct statvfs st;
    size_t len;
    if (root == NULL || (len = strlen(root)) >= sizeof(path))
        return 0;
    memcpy(path, root, len + 1);
    if (len > 1 && path[len - 1] == '\\')
        path[len - 1] = '\0';
    if (statvfs(path, &st) != 0)
        return 0;
    if (serialNumber != NULL)
        *serialNumber = (int)(unsigned int)st.f_fsid;
    return 1;
}
