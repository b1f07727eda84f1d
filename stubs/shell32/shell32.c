/*
 * Stand-in for FindExecutable from the Windows shell (shell32.dll), which Linux lacks. Mono looks
 * for shell32.dll as libshell32.so beside the program; LabelPrint's build puts this file there.
 * As on Windows: 2 when the file is not there; 31 when its extension has no association; else the
 * program of the extension's ProgID (HKEY_CLASSES_ROOT\ProgID\shell\open\command) goes into
 * lpResult and the answer is above 32. HKEY_CLASSES_ROOT is read where Mono keeps it for
 * Microsoft.Win32.Registry (key names lower-cased, default values in values.xml).
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define SE_ERR_FNF 2
#define SE_ERR_NOASSOC 31
#define FOUND 42
#define RESULT_LEN 255

/* The default value ("") of a key under one ClassesRoot folder, entities decoded; 0 when missing. */
static int read_default(const char *root, const char *key, char *out, size_t len)
{
    char path[4096], buf[8192];
    size_t n, o = 0;
    char *p, *end;
    FILE *f;

    snprintf(path, sizeof path, "%s/ClassesRoot/%s/values.xml", root, key);
    for (p = path + strlen(root) + strlen("/ClassesRoot/"); *p; p++)
        *p = (char)tolower((unsigned char)*p);
    if (!(f = fopen(path, "r")))
        return 0;
    n = fread(buf, 1, sizeof buf - 1, f);
    fclose(f);
    buf[n] = 0;
    if (!(p = strstr(buf, "name=\"\"")) || !(p = strchr(p, '>')) || !(end = strstr(++p, "</value>")))
        return 0;
    while (p < end && o + 1 < len) {
        const char *ents[] = { "&quot;", "\"", "&amp;", "&", "&lt;", "<", "&gt;", ">", "&apos;", "'" };
        int i, hit = 0;
        for (i = 0; i < 10 && !hit; i += 2)
            if (!strncmp(p, ents[i], strlen(ents[i]))) {
                out[o++] = ents[i + 1][0];
                p += strlen(ents[i]);
                hit = 1;
            }
        if (!hit)
            out[o++] = *p++;
    }
    out[o] = 0;
    return o > 0;
}

/* A key's default value from the machine store (MONO_REGISTRY_PATH or /etc/mono/registry), then the user's. */
static int lookup(const char *key, char *out, size_t len)
{
    char user[4096];
    const char *machine = getenv("MONO_REGISTRY_PATH");
    const char *home = getenv("HOME");

    if (read_default(machine ? machine : "/etc/mono/registry", key, out, len))
        return 1;
    snprintf(user, sizeof user, "%s/.mono/registry", home ? home : "");
    return home && read_default(user, key, out, len);
}

int FindExecutable(const char *lpFile, const char *lpDirectory, char *lpResult)
{
    char file[4096], progid[1024], key[2048], command[4096];
    const char *ext, *start;
    size_t n;

    lpResult[0] = 0;
    snprintf(file, sizeof file, "%s%s%s", lpDirectory && *lpFile != '/' ? lpDirectory : "",
             lpDirectory && *lpFile != '/' ? "/" : "", lpFile);
    if (access(file, F_OK) != 0)
        return SE_ERR_FNF;
    ext = strrchr(lpFile, '.');
    if (!ext || strpbrk(ext, "/\\") || !lookup(ext, progid, sizeof progid))
        return SE_ERR_NOASSOC;
    snprintf(key, sizeof key, "%s/shell/open/command", progid);
    if (!lookup(key, command, sizeof command))
        return SE_ERR_NOASSOC;

    /* The program is the command's first word, or its first quoted part. */
    start = command;
    if (*start == '"') {
        start++;
        n = strcspn(start, "\"");
    } else {
        n = strcspn(start, " ");
    }
    if (n >= RESULT_LEN)
        n = RESULT_LEN - 1;
    memcpy(lpResult, start, n);
    lpResult[n] = 0;
    return FOUND;
}
