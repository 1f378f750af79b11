/* Stand-in for the Windows kernel32.dll calls that the component makes, for Mono on Linux.
   Mono's process handles do not carry the pid, so each call acts on the running process named
   Darksiders2 (the game or its stand-in); the handle is not read. */
#define _GNU_SOURCE
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/uio.h>

static pid_t game_pid(void)
{
    DIR *proc = opendir("/proc");
    struct dirent *entry;
    char path[300], name[32];
    pid_t pid = 0;
    while (proc && !pid && (entry = readdir(proc))) {
        snprintf(path, sizeof path, "/proc/%s/comm", entry->d_name);
        FILE *comm = fopen(path, "r");
        if (!comm)
            continue;
        if (fgets(name, sizeof name, comm) && strcmp(name, "Darksiders2\n") == 0)
            pid = atoi(entry->d_name);
        fclose(comm);
    }
    if (proc)
        closedir(proc);
    return pid;
}

/* Moves size bytes between buffer and the game's address; succeeds only if all of them moved. */
static int move(int write, void *address, void *buffer, int size, int *moved)
{
    struct iovec local = { buffer, size }, remote = { address, size };
    pid_t pid = game_pid();
    ssize_t count = !pid ? -1 : write ? process_vm_writev(pid, &local, 1, &remote, 1, 0)
                                      : process_vm_readv(pid, &local, 1, &remote, 1, 0);
    *moved = count < 0 ? 0 : (int)count;
    return count == size;
}

int ReadProcessMemory(void *process, void *address, void *buffer, int size, int *read)
{
    return move(0, address, buffer, size, read);
}

int WriteProcessMemory(void *process, void *address, void *buffer, int size, int *written)
{
    return move(1, address, buffer, size, written);
}

/* Windows' PAGE_* value for a /proc/PID/maps permission field such as "rw-p". */
static unsigned protection(const char *perms)
{
    unsigned value = perms[0] != 'r' ? 0x01 : perms[1] == 'w' ? 0x04 : 0x02;
    return perms[2] != 'x' ? value : value == 0x01 ? 0x10 : value << 4;
}

/* Linux lets no process change another's page protection, so this only checks that the whole
   range is mapped in the game, and gives the protection that its first page had. */
int VirtualProtectEx(void *process, void *address, int size, unsigned protect, unsigned *old)
{
    unsigned long start = (unsigned long)address, end = start + size, low, high;
    char path[32], perms[5];
    pid_t pid = game_pid();
    snprintf(path, sizeof path, "/proc/%d/maps", pid);
    FILE *maps = pid ? fopen(path, "r") : NULL;
    int first = 1;
    while (maps && start < end && fscanf(maps, "%lx-%lx %4s%*[^\n]", &low, &high, perms) == 3) {
        if (low <= start && start < high) {
            if (first)
                *old = protection(perms);
            first = 0;
            start = high;
        }
    }
    if (maps)
        fclose(maps);
    return pid && start >= end;
}
