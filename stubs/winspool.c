/*
 * Stand-in for the Windows spooler (winspool.Drv) and the receipt printer behind it, which this
 * machine does not have. It exports the seven functions LPrinter imports and appends the raw bytes
 * of each job to <printer name>.prn in $WINSPOOL_DIR (/tmp when unset), as paper comes out of a
 * printer. Like the spooler, each function answers nonzero on success.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct {
    char *pDocName;
    char *pOutputFile;
    char *pDatatype;
} DOC_INFO_1;

typedef struct {
    char *name;
    FILE *file;
} Printer;

int OpenPrinterA(const char *name, Printer **handle, void *defaults)
{
    (void)defaults;
    *handle = NULL;
    if (name == NULL || name[0] == '\0')
        return 0;
    Printer *p = calloc(1, sizeof(Printer));
    if (p == NULL)
        return 0;
    p->name = strdup(name);
    *handle = p;
    return 1;
}

int ClosePrinter(Printer *p)
{
    if (p == NULL)
        return 0;
    if (p->file != NULL)
        fclose(p->file);
    free(p->name);
    free(p);
    return 1;
}

int StartDocPrinterA(Printer *p, int level, DOC_INFO_1 *info)
{
    (void)level;
    (void)info;
    if (p == NULL || p->file != NULL)
        return 0;
    const char *dir = getenv("WINSPOOL_DIR");
    if (dir == NULL || dir[0] == '\0')
        dir = "/tmp";
    size_t size = strlen(dir) + strlen(p->name) + 6;
    char *path = malloc(size);
    if (path == NULL)
        return 0;
    snprintf(path, size, "%s/%s.prn", dir, p->name);
    p->file = fopen(path, "ab");
    free(path);
    return p->file != NULL;
}

int EndDocPrinter(Printer *p)
{
    if (p == NULL || p->file == NULL)
        return 0;
    int ok = fclose(p->file) == 0;
    p->file = NULL;
    return ok;
}

int StartPagePrinter(Printer *p)
{
    return p != NULL && p->file != NULL;
}

int EndPagePrinter(Printer *p)
{
    return p != NULL && p->file != NULL;
}

int WritePrinter(Printer *p, const void *bytes, int count, int *written)
{
    *written = 0;
    if (p == NULL || p->file == NULL)
        return 0;
    *written = (int)fwrite(bytes, 1, (size_t)count, p->file);
    return *written == count;
}
