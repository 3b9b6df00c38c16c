/* Stand-in for the fingerprint matcher match.dll (C:\WINDOWS\system32\match.dll), a device library.
 * int process(reg, ver) and int process10(reg, ver): ANSI template strings from the stand-in reader
 * (stubs/ZKFPEngX); 1 = same finger (the callers read process as a 4-byte BOOL, process10 == 1 as match),
 * 0 = no match. The stand-in's templates are deterministic per finger, so a match is equality of the
 * strings, ignoring surrounding white space (e.g. padding from a char column). */
#include <ctype.h>
#include <string.h>

static void trim(const char **s, size_t *n)
{
    const char *p = *s, *e = *s + strlen(*s);
    while (p < e && isspace((unsigned char)*p)) p++;
    while (e > p && isspace((unsigned char)e[-1])) e--;
    *s = p; *n = (size_t)(e - p);
}

static int same_finger(const char *reg, const char *ver)
{
    size_t a, b;
    if (!reg || !ver) return 0;
    trim(&reg, &a); trim(&ver, &b);
    return a > 0 && a == b && memcmp(reg, ver, a) == 0;
}

int process(const char *reg, const char *ver) { return same_finger(reg, ver); }
int process10(const char *reg, const char *ver) { return same_finger(reg, ver); }
