/*
 * Stand-in for a native conversion DLL, built into libtransfer.so for the sample "dll"
 * conversion. It converts nothing: its cdecl Transfer writes Transfer.txt into the output
 * folder, naming the arguments it was given and the files it found in the input folder.
 */
#include <dirent.h>
#include <stdio.h>
#include <string.h>

int Transfer(const char *FromCode, const char *ToCode, const char *Entity, const char *InputDir,
	const char *OutputDir, const char *ArchiveDir, const char *UserID)
{
	char path[4096];
	FILE *out;
	DIR *dir;
	struct dirent *entry;

	snprintf(path, sizeof path, "%s/Transfer.txt", OutputDir);
	out = fopen(path, "w");
	if (out == NULL) return 1;
	fprintf(out, "FromCode: %s\nToCode: %s\nEntity: %s\nInputDir: %s\nOutputDir: %s\nArchiveDir: %s\nUserID: %s\nInput files:\n",
		FromCode, ToCode, Entity, InputDir, OutputDir, ArchiveDir, UserID);
	dir = opendir(InputDir);
	if (dir != NULL)
	{
		while ((entry = readdir(dir)) != NULL)
			if (strcmp(entry->d_name, ".") != 0 && strcmp(entry->d_name, "..") != 0)
				fprintf(out, "%s\n", entry->d_name);
		closedir(dir);
	}
	fclose(out);
	return 0;
}
