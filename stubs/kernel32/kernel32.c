/*
 * Stand-in for Windows' kernel32, holding only GetPrivateProfileString, the one kernel32 function
 * the display calls at run time (IniConfiguration). Built by gcc as libkernel32.so, which Mono
 * loads for DllImport("kernel32"). It reads the key of the section from the ini file at the path,
 * matching section and key names case-insensitively as Windows does, and copies at most size-1
 * characters of the value, or of the default when the file, section or key is missing. It returns
 * the count copied.
 */
#include <ctype.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>

static char *trim(char *text)
{
    char *end;
    while (isspace((unsigned char) *text)) text++;
    end = text + strlen(text);
    while (end > text && isspace((unsigned char) end[-1])) *--end = '\0';
    return text;
}

static int copy_out(const char *value, char *buffer, int size)
{
    int count = (int) strlen(value);
    if (size <= 0) return 0;
    if (count > size - 1) count = size - 1;
    memcpy(buffer, value, count);
    buffer[count] = '\0';
    return count;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *buffer, int size, const char *path)
{
    char line[4096];
    int in_section = 0;
    FILE *file = path != NULL ? fopen(path, "r") : NULL;
    if (file != NULL)
    {
        while (fgets(line, sizeof line, file) != NULL)
        {
            char *text = trim(line), *separator;
            if (*text == '[')
            {
                char *close = strchr(text, ']');
                if (close != NULL) *close = '\0';
                in_section = section != NULL && strcasecmp(trim(text + 1), section) == 0;
            }
            else if (in_section && key != NULL && (separator = strchr(text, '=')) != NULL)
            {
                *separator = '\0';
                if (strcasecmp(trim(text), key) == 0)
                {
                    fclose(file);
                    return copy_out(trim(separator + 1), buffer, size);
                }
            }
        }
        fclose(file);
    }
    return copy_out(def != NULL ? def : "", buffer, size);
}
