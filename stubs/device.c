/* Stand-in for the device's ntlmssp.dll and XPacSDK_CE.dll: name=value lines in
   ntlm.txt (user=password) and registry.txt (key=value) in the current folder. */
#include <stdio.h>
#include <string.h>

typedef unsigned short wchar;
static char lines[100][520];
static int count;

static char *narrow(char *to, const wchar *from, int length, const char *end)
{
	while (*from && length-- > 0)
		*to++ = *from++;
	return strcpy(to, end) + 1;
}

static int load(const char *file, const char *start)
{
	int found = -1;
	FILE *f = fopen(file, "r");
	for (count = 0; f && fgets(lines[count], 520, f); count++)
		if (!strncmp(lines[count], start, strlen(start)))
			found = count;
	if (f)
		fclose(f);
	return found;
}

static int save(const char *file)
{
	FILE *f = fopen(file, "w");
	for (int i = 0; i < count; i++)
		fputs(lines[i], f);
	return !fclose(f);
}

static int set(const char *file, const wchar *name, const wchar *value, int length)
{
	char line[520];
	char *end = narrow(line, name, 255, "=");
	int i = load(file, line);
	narrow(end, value, length < 255 ? length : 255, "\n");
	strcpy(lines[i < 0 ? count++ : i], line);
	return save(file);
}

int NTLMSetUserInfo(const wchar *user, const wchar *password)
{
	return *user && set("ntlm.txt", user, password, 255);
}

int NTLMDeleteUser(const wchar *user)
{
	char start[260];
	narrow(start, user, 255, "=");
	int i = load("ntlm.txt", start);
	if (i < 0)
		return 0;
	memmove(lines[i], lines[i + 1], sizeof lines[0] * (--count - i));
	return save("ntlm.txt");
}

int NTLMEnumUser(int index, wchar *user, int *length)
{
	load("ntlm.txt", "");
	if (index >= count)
		return 0;
	for (*length = 0; lines[index][*length] != '='; ++*length)
		user[*length] = (unsigned char)lines[index][*length];
	user[*length] = 0;
	return 1;
}

int pac_RegSetString(const wchar *key, const wchar *value, int length)
{
	return set("registry.txt", key, value, length);
}
