/*
 * Stand-in for the host program's native library renvonor.dll (not the real one).
 * Build: gcc -shared -fPIC -o <exe folder>/librenvonor.so stubs/renvonor/renvonor.c
 * The queue is the file named by RENVONOR_JOBS: one job a line, 15 tab-separated fields in
 * GetLLBJob's order; '|' in the modem ini field stands for a line break (CRLF).
 * SaveJobResult appends its 11 arguments as one tab-separated line to the file named by
 * RENVONOR_RESULTS (CR, LF, tab and backslash in them written as \r, \n, \t and \\).
 */
#include <limits.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define FIELDS 15

static int nextJob = 0;

/* Reads the queue file up to its line number `index` (from 0, empty lines skipped) into line;
   returns how many lines it read: index + 1 when that line is there, else all the file holds. */
static int ReadQueueLine(int index, char *line, int size)
{
    const char *path = getenv("RENVONOR_JOBS");
    FILE *f = path ? fopen(path, "r") : NULL;
    int n = 0;
    if (f == NULL) return 0;
    while (n <= index && fgets(line, size, f) != NULL)
    {
        line[strcspn(line, "\r\n")] = '\0';
        if (line[0] != '\0') n++;
    }
    fclose(f);
    return n;
}

static void CopyField(char *buffer, int length, const char *value)
{
    if (length <= 0) return;
    strncpy(buffer, value, length - 1);
    buffer[length - 1] = '\0';
}

int GetJobNumber(void)
{
    char line[16384];
    return ReadQueueLine(INT_MAX, line, sizeof line);
}

int GetLLBJobState(void)
{
    return 1;
}

int GetLLBJob(char *uriAuth, int uriAuthLen, char *uriComfLink, int uriComfLinkLen,
              char *softCert, int softCertLen, char *softCertPwd, int softCertPwdLen,
              char *vertragPwd, int vertragPwdLen,
              int *job, short *not_fetched, char *datumAb, int datumAbLen, char *datumBis, int datumBisLen,
              char *fileName, int fileNameLen,
              int *adviseType, char *modemIniString, int modemIniStringLen,
              char *jobId, int jobIdLen, int *bcNr,
              char *logPath, int logPathLen)
{
    char line[16384], modemIni[16384];
    char *field[FIELDS];
    char *p = line;
    int i, j = 0;
    if (ReadQueueLine(nextJob, line, sizeof line) <= nextJob) return 0;
    nextJob++;
    for (i = 0; i < FIELDS; i++)
    {
        field[i] = p;
        p += strcspn(p, "\t");
        if (*p != '\0') *p++ = '\0';
    }
    for (i = 0; field[11][i] != '\0' && j < (int)sizeof modemIni - 3; i++)
    {
        if (field[11][i] == '|') { modemIni[j++] = '\r'; modemIni[j++] = '\n'; }
        else modemIni[j++] = field[11][i];
    }
    modemIni[j] = '\0';
    CopyField(uriAuth, uriAuthLen, field[0]);
    CopyField(uriComfLink, uriComfLinkLen, field[1]);
    CopyField(softCert, softCertLen, field[2]);
    CopyField(softCertPwd, softCertPwdLen, field[3]);
    CopyField(vertragPwd, vertragPwdLen, field[4]);
    *job = atoi(field[5]);
    *not_fetched = (short)atoi(field[6]);
    CopyField(datumAb, datumAbLen, field[7]);
    CopyField(datumBis, datumBisLen, field[8]);
    CopyField(fileName, fileNameLen, field[9]);
    *adviseType = atoi(field[10]);
    CopyField(modemIniString, modemIniStringLen, modemIni);
    CopyField(jobId, jobIdLen, field[12]);
    *bcNr = atoi(field[13]);
    CopyField(logPath, logPathLen, field[14]);
    return 1;
}

static void WriteField(FILE *f, const char *value)
{
    for (; value != NULL && *value != '\0'; value++)
    {
        switch (*value)
        {
            case '\r': fputs("\\r", f); break;
            case '\n': fputs("\\n", f); break;
            case '\t': fputs("\\t", f); break;
            case '\\': fputs("\\\\", f); break;
            default: fputc(*value, f);
        }
    }
    fputc('\t', f);
}

int SaveJobResult(const char *jobId, int jobRc, const char *jobStart, const char *jobEnd,
                  const char *filenameDtaProtocol, const char *jobRcText, const char *transferFilename,
                  const char *zvdfLog, const char *fileList, const char *modul, int bc)
{
    const char *path = getenv("RENVONOR_RESULTS");
    FILE *f = path ? fopen(path, "a") : NULL;
    if (f == NULL) return 0;
    WriteField(f, jobId);
    fprintf(f, "%d\t", jobRc);
    WriteField(f, jobStart);
    WriteField(f, jobEnd);
    WriteField(f, filenameDtaProtocol);
    WriteField(f, jobRcText);
    WriteField(f, transferFilename);
    WriteField(f, zvdfLog);
    WriteField(f, fileList);
    WriteField(f, modul);
    fprintf(f, "%d\n", bc);
    fclose(f);
    return 1;
}
