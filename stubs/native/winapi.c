/*
 * Stand-in for the Windows API calls the program P/Invokes, for running under Mono on Linux:
 *  - kernel32 INI functions (src/Norvovik/Util/Ini.cs): GetPrivateProfileStringA,
 *    GetPrivateProfileIntA, WritePrivateProfileStringA, GetPrivateProfileSectionA,
 *    WritePrivateProfileSectionA, GetPrivateProfileSectionNamesA. They really read and write the
 *    named file (the name is used as given, relative to the current folder), with section and key
 *    names compared without regard to case and the Windows rules for defaults, buffer sizes and
 *    return values.
 *  - user32 FindWindow / SendMessage (Norvovik.Util.FormAPI, MessageHelper): there are no other
 *    program windows here, so FindWindow finds none and SendMessage sends nothing.
 * Mono finds this library through the dllmap entries in Norvovik.exe.config.
 * Build: gcc -shared -fPIC -O2 -o libwinapi.so winapi.c
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef struct {
    char **lines;
    int count;
    int cap;
} IniFile;

static void ini_free(IniFile *f)
{
    for (int i = 0; i < f->count; i++)
        free(f->lines[i]);
    free(f->lines);
    f->lines = NULL;
    f->count = f->cap = 0;
}

static void ini_insert(IniFile *f, int at, const char *text)
{
    if (f->count == f->cap) {
        f->cap = f->cap ? f->cap * 2 : 32;
        f->lines = realloc(f->lines, sizeof(char *) * f->cap);
    }
    memmove(&f->lines[at + 1], &f->lines[at], sizeof(char *) * (f->count - at));
    f->lines[at] = strdup(text);
    f->count++;
}

static void ini_remove(IniFile *f, int at)
{
    free(f->lines[at]);
    memmove(&f->lines[at], &f->lines[at + 1], sizeof(char *) * (f->count - at - 1));
    f->count--;
}

/* Reads the file into lines without their line ends; returns 0 when it cannot be opened. */
static int ini_load(const char *name, IniFile *f)
{
    memset(f, 0, sizeof(*f));
    if (name == NULL)
        return 0;
    FILE *fp = fopen(name, "rb");
    if (fp == NULL)
        return 0;
    char *line = NULL;
    size_t n = 0;
    ssize_t len;
    while ((len = getline(&line, &n, fp)) >= 0) {
        while (len > 0 && (line[len - 1] == '\n' || line[len - 1] == '\r'))
            line[--len] = 0;
        ini_insert(f, f->count, line);
    }
    free(line);
    fclose(fp);
    return 1;
}

static int ini_save(const char *name, IniFile *f)
{
    FILE *fp = fopen(name, "wb");
    if (fp == NULL)
        return 0;
    for (int i = 0; i < f->count; i++)
        fprintf(fp, "%s\r\n", f->lines[i]);
    return fclose(fp) == 0;
}

/* Start and length of s without leading and trailing blanks. */
static const char *trim(const char *s, size_t len, size_t *outlen)
{
    while (len > 0 && isspace((unsigned char)*s)) {
        s++;
        len--;
    }
    while (len > 0 && isspace((unsigned char)s[len - 1]))
        len--;
    *outlen = len;
    return s;
}

/* If the line is a section header, copies its name into name and returns 1. */
static int section_name(const char *line, char *name, size_t cap)
{
    size_t len;
    const char *s = trim(line, strlen(line), &len);
    if (len < 2 || s[0] != '[')
        return 0;
    const char *end = memchr(s, ']', len);
    if (end == NULL)
        return 0;
    s = trim(s + 1, end - s - 1, &len);
    if (len >= cap)
        len = cap - 1;
    memcpy(name, s, len);
    name[len] = 0;
    return 1;
}

static int is_comment(const char *line)
{
    size_t len;
    const char *s = trim(line, strlen(line), &len);
    return len == 0 || s[0] == ';';
}

/* Key of an entry line (the text before '=', trimmed). */
static void entry_key(const char *line, char *key, size_t cap)
{
    const char *eq = strchr(line, '=');
    size_t len = eq ? (size_t)(eq - line) : strlen(line);
    const char *s = trim(line, len, &len);
    if (len >= cap)
        len = cap - 1;
    memcpy(key, s, len);
    key[len] = 0;
}

/* Index of the header line of the section, or -1. */
static int find_section(IniFile *f, const char *section)
{
    char name[1024];
    for (int i = 0; i < f->count; i++)
        if (section_name(f->lines[i], name, sizeof(name)) && strcasecmp(name, section) == 0)
            return i;
    return -1;
}

/* Index of the line after the last line of the section starting at header. */
static int section_end(IniFile *f, int header)
{
    char name[1024];
    int i = header + 1;
    while (i < f->count && !section_name(f->lines[i], name, sizeof(name)))
        i++;
    return i;
}

static int find_key(IniFile *f, int header, const char *key)
{
    char k[1024];
    int end = section_end(f, header);
    for (int i = header + 1; i < end; i++) {
        if (is_comment(f->lines[i]))
            continue;
        entry_key(f->lines[i], k, sizeof(k));
        if (strcasecmp(k, key) == 0)
            return i;
    }
    return -1;
}

/*
 * Copies a list of strings, each ending in a null, with one more null at the end. When the buffer
 * is too small, the last string is cut and followed by two nulls and the result is size - 2.
 */
typedef struct {
    char *buf;
    unsigned size;
    unsigned pos;
    int full;
} ListOut;

static void list_add(ListOut *o, const char *s, size_t len)
{
    if (o->full || o->size < 2)
        return;
    if (o->pos + len + 2 > o->size) {
        size_t room = o->size - 2 - o->pos;
        memcpy(o->buf + o->pos, s, room);
        o->buf[o->size - 2] = 0;
        o->buf[o->size - 1] = 0;
        o->pos = o->size - 2;
        o->full = 1;
        return;
    }
    memcpy(o->buf + o->pos, s, len);
    o->pos += len;
    o->buf[o->pos++] = 0;
}

static unsigned list_end(ListOut *o)
{
    if (o->size == 0)
        return 0;
    if (o->size == 1) {
        o->buf[0] = 0;
        return 0;
    }
    if (o->full)
        return o->size - 2;
    o->buf[o->pos] = 0;
    return o->pos;
}

static unsigned copy_string(char *buf, unsigned size, const char *s, size_t len)
{
    if (buf == NULL || size == 0)
        return 0;
    if (len > size - 1)
        len = size - 1;
    memcpy(buf, s, len);
    buf[len] = 0;
    return (unsigned)len;
}

/* Value of an entry line: trimmed, with one pair of enclosing quotes removed. */
static const char *entry_value(const char *line, size_t *len)
{
    const char *eq = strchr(line, '=');
    if (eq == NULL) {
        *len = 0;
        return line + strlen(line);
    }
    const char *v = trim(eq + 1, strlen(eq + 1), len);
    if (*len >= 2 && (v[0] == '"' || v[0] == '\'') && v[*len - 1] == v[0]) {
        v++;
        *len -= 2;
    }
    return v;
}

unsigned GetPrivateProfileStringA(const char *section, const char *key, const char *def,
                                  char *buf, unsigned size, const char *file)
{
    IniFile f;
    unsigned ret;
    if (buf == NULL || size == 0)
        return 0;
    ini_load(file, &f);
    if (section == NULL || key == NULL) {
        ListOut o = { buf, size, 0, 0 };
        char name[1024];
        if (section == NULL) {
            for (int i = 0; i < f.count; i++)
                if (section_name(f.lines[i], name, sizeof(name)))
                    list_add(&o, name, strlen(name));
        } else {
            int h = find_section(&f, section);
            if (h >= 0) {
                int end = section_end(&f, h);
                for (int i = h + 1; i < end; i++) {
                    if (is_comment(f.lines[i]))
                        continue;
                    entry_key(f.lines[i], name, sizeof(name));
                    list_add(&o, name, strlen(name));
                }
            }
        }
        ret = list_end(&o);
        ini_free(&f);
        return ret;
    }
    int h = find_section(&f, section);
    int k = h >= 0 ? find_key(&f, h, key) : -1;
    if (k >= 0) {
        size_t len;
        const char *v = entry_value(f.lines[k], &len);
        ret = copy_string(buf, size, v, len);
    } else {
        /* The default loses its trailing blanks. */
        const char *d = def ? def : "";
        size_t len = strlen(d);
        while (len > 0 && d[len - 1] == ' ')
            len--;
        ret = copy_string(buf, size, d, len);
    }
    ini_free(&f);
    return ret;
}

unsigned GetPrivateProfileIntA(const char *section, const char *key, int def, const char *file)
{
    char buf[64];
    if (GetPrivateProfileStringA(section, key, "", buf, sizeof(buf), file) == 0)
        return (unsigned)def;
    /* Leading digits (with a sign, or 0x for hex) count; text that is not a number gives 0. */
    return (unsigned)strtol(buf, NULL, 0);
}

int WritePrivateProfileStringA(const char *section, const char *key, const char *value,
                               const char *file)
{
    IniFile f;
    if (section == NULL || file == NULL)
        return 0;
    ini_load(file, &f);
    int h = find_section(&f, section);
    if (key == NULL) {
        /* Deletes the whole section. */
        if (h >= 0) {
            int end = section_end(&f, h);
            for (int i = end - 1; i >= h; i--)
                ini_remove(&f, i);
        }
    } else if (value == NULL) {
        /* Deletes the key. */
        int k = h >= 0 ? find_key(&f, h, key) : -1;
        if (k >= 0)
            ini_remove(&f, k);
    } else {
        char *line = malloc(strlen(key) + strlen(value) + 2);
        if (h < 0) {
            if (f.count > 0 && !is_comment(f.lines[f.count - 1]))
                ini_insert(&f, f.count, "");
            char *hdr = malloc(strlen(section) + 3);
            sprintf(hdr, "[%s]", section);
            ini_insert(&f, f.count, hdr);
            free(hdr);
            h = f.count - 1;
        }
        int k = find_key(&f, h, key);
        if (k >= 0) {
            /* Keeps the key as it is written in the file. */
            char old[1024];
            entry_key(f.lines[k], old, sizeof(old));
            line = realloc(line, strlen(old) + strlen(value) + 2);
            sprintf(line, "%s=%s", old, value);
            free(f.lines[k]);
            f.lines[k] = line;
            line = NULL;
        } else {
            /* A new key goes after the last entry of the section, before trailing blank lines. */
            int at = section_end(&f, h);
            while (at > h + 1 && f.lines[at - 1][strspn(f.lines[at - 1], " \t")] == 0)
                at--;
            sprintf(line, "%s=%s", key, value);
            ini_insert(&f, at, line);
        }
        free(line);
    }
    int ok = ini_save(file, &f);
    ini_free(&f);
    return ok;
}

unsigned GetPrivateProfileSectionA(const char *section, char *buf, unsigned size, const char *file)
{
    IniFile f;
    ListOut o = { buf, size, 0, 0 };
    if (buf == NULL || size == 0 || section == NULL)
        return 0;
    ini_load(file, &f);
    int h = find_section(&f, section);
    if (h >= 0) {
        int end = section_end(&f, h);
        char key[1024];
        for (int i = h + 1; i < end; i++) {
            if (is_comment(f.lines[i]))
                continue;
            entry_key(f.lines[i], key, sizeof(key));
            if (strchr(f.lines[i], '=') == NULL) {
                list_add(&o, key, strlen(key));
                continue;
            }
            size_t vlen;
            const char *v = entry_value(f.lines[i], &vlen);
            char *pair = malloc(strlen(key) + vlen + 2);
            sprintf(pair, "%s=%.*s", key, (int)vlen, v);
            list_add(&o, pair, strlen(pair));
            free(pair);
        }
    }
    unsigned ret = list_end(&o);
    ini_free(&f);
    return ret;
}

int WritePrivateProfileSectionA(const char *section, const char *data, const char *file)
{
    IniFile f;
    if (section == NULL || file == NULL)
        return 0;
    ini_load(file, &f);
    int h = find_section(&f, section);
    if (h >= 0) {
        /* The section's old entries (and comments) are replaced. */
        int end = section_end(&f, h);
        while (end > h + 1 && f.lines[end - 1][strspn(f.lines[end - 1], " \t")] == 0)
            end--;
        for (int i = end - 1; i > h; i--)
            ini_remove(&f, i);
        if (data == NULL)
            ini_remove(&f, h);
    }
    if (data != NULL) {
        if (h < 0) {
            if (f.count > 0 && !is_comment(f.lines[f.count - 1]))
                ini_insert(&f, f.count, "");
            char *hdr = malloc(strlen(section) + 3);
            sprintf(hdr, "[%s]", section);
            ini_insert(&f, f.count, hdr);
            free(hdr);
            h = f.count - 1;
        }
        int at = h + 1;
        for (const char *p = data; *p; p += strlen(p) + 1)
            ini_insert(&f, at++, p);
    }
    int ok = ini_save(file, &f);
    ini_free(&f);
    return ok;
}

unsigned GetPrivateProfileSectionNamesA(char *buf, unsigned size, const char *file)
{
    return GetPrivateProfileStringA(NULL, NULL, NULL, buf, size, file);
}

/* user32: no other program windows exist here. */
void *FindWindowA(const char *cls, const char *title) { return NULL; }
void *FindWindowW(const void *cls, const void *title) { return NULL; }
void *FindWindow(const void *cls, const void *title) { return NULL; }
long SendMessageA(void *hwnd, unsigned msg, void *wparam, void *lparam) { return 0; }
long SendMessageW(void *hwnd, unsigned msg, void *wparam, void *lparam) { return 0; }
long SendMessage(void *hwnd, unsigned msg, void *wparam, void *lparam) { return 0; }
