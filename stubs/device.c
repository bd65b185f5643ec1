/* Stand-in for the device's ntlmssp.dll and XPacSDK_CE.dll: name=value lines in
   ntlm.txt (user=password) and registry.txt (key=value) in the current folder. */
#include <stdio.h>
#include <string.h>

typedef unsigned short wchar;

static char *narrow(char *to, const wchar *from, int length, const char *end)
{
	while (*from && length-- > 0)
		*to++ = *from++;
	return strcpy(to, end) + 1;
}

static int rewrite(const char *file, const char *line, int n, const char *add)
{
	char old[520];
	int found = 0;
	FILE *in = fopen(file, "r"), *out = fopen("device.tmp", "w");
	while (in && fgets(old, 520, in))
		if (strncmp(old, line, n))
			fputs(old, out);
		else
			found = 1;
	fputs(add, out);
	if (in)
		fclose(in);
	fclose(out);
	return !rename("device.tmp", file) && found;
}

static int set(const char *file, const wchar *name, const wchar *value, int length)
{
	char line[520];
	char *end = narrow(line, name, 255, "=");
	narrow(end, value, length, "\n");
	rewrite(file, line, end - line, line);
	return 1;
}

int NTLMSetUserInfo(const wchar *user, const wchar *password)
{
	return *user && set("ntlm.txt", user, password, 255);
}

int NTLMDeleteUser(const wchar *user)
{
	char line[260];
	return rewrite("ntlm.txt", line, narrow(line, user, 255, "=") - line, "");
}

int NTLMEnumUser(int index, wchar *user, int *length)
{
	char line[520];
	FILE *f = fopen("ntlm.txt", "r");
	while (f && fgets(line, 520, f) && index--)
		;
	if (f)
		fclose(f);
	if (index >= 0)
		return 0;
	for (*length = 0; line[*length] != '='; ++*length)
		user[*length] = (unsigned char)line[*length];
	user[*length] = 0;
	return 1;
}

int pac_RegSetString(const wchar *key, const wchar *value, int length)
{
	return set("registry.txt", key, value, length);
}
