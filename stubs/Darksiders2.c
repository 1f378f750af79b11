/* Stand-in for the game, Darksiders 2: maps zero-filled writable memory over the fixed range of
   its 32-bit image that holds the addresses the component reads, sets one byte there for each
   line "ADDRESS VALUE" (both hex) on standard input, and exits at the end of its input. */
#define _GNU_SOURCE
#include <stdio.h>
#include <sys/mman.h>

#define IMAGE_BASE 0x00400000UL
#define IMAGE_SIZE 0x00010000UL

int main(void)
{
    unsigned long address, value;
    char *image = mmap((void *)IMAGE_BASE, IMAGE_SIZE, PROT_READ | PROT_WRITE,
                       MAP_PRIVATE | MAP_ANONYMOUS | MAP_FIXED_NOREPLACE, -1, 0);
    if (image != (char *)IMAGE_BASE) {
        perror("Darksiders2: mmap");
        return 1;
    }
    while (scanf("%lx %lx", &address, &value) == 2)
        if (address >= IMAGE_BASE && address < IMAGE_BASE + IMAGE_SIZE)
            image[address - IMAGE_BASE] = (char)value;
    return 0;
}
