/*
 * Stand-in for the native logging library "S8Log" that Belsavel/src/S8Log (Category.cs, S8Logger.cs)
 * imports with DllImport. Written from those declarations and their callers only; built by S8Log.targets.
 *
 * Marshalling as declared (default cdecl on this platform): string -> const char * (UTF-8),
 * bool -> 4-byte int, IntPtr -> pointer, StringBuilder -> a caller-owned char buffer.
 *
 * Categories are named with dots: a category's parent is the name before its last dot, the root is the
 * top. A category at NOTSET (800) takes the priority of its nearest parent that has one; info is enabled
 * when that priority is INFO (600) or above. A record sent to a category goes to its own appenders and to
 * those of every parent. The S8 layout writes a record as timestamp|schemaMd5|trackId|value|value...
 * The network appender writes to a local file instead of the network: $S8LOG_DIR/s8log_<name>.log, or,
 * without S8LOG_DIR, the file of that name in the folder of the CA bundle the game gives it (its persistent
 * data path). One line a record: url <TAB> category <TAB> messageMd5 <TAB> record.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define PRIORITY_INFO 600
#define PRIORITY_NOTSET 800

typedef struct Appender {
	int isNetwork;
	char *name;
	char *url;
	char *filePath;
	struct Appender *next;
} Appender;

typedef struct Category {
	char *name;
	int priority;
	int usesExtendedInfo;
	char schemaMd5[33];
	int numKeys;
	struct Category *parent;
	Appender *appenders;
	struct Category *next;
} Category;

typedef struct LogMessage {
	char *trackId;
	char *schemaMd5;
	char *messageMd5;
	char **values;
	int numValues;
} LogMessage;

static Category root = { "", PRIORITY_INFO, 0, "", 0, NULL, NULL, NULL };
static Category *categories; /* every non-root category */

static char *copy(const char *s) {
	return strdup(s != NULL ? s : "");
}

static Category *find(const char *name) {
	Category *c;
	for (c = categories; c != NULL; c = c->next) {
		if (strcmp(c->name, name) == 0) {
			return c;
		}
	}
	return NULL;
}

void *GetRootCategory(void) {
	return &root;
}

void *GetExistingCategory(const char *name) {
	if (name == NULL || name[0] == '\0') {
		return &root;
	}
	return find(name);
}

void *GetCategoryInstance(const char *name) {
	Category *c;
	const char *dot;
	char *parentName;
	if (name == NULL || name[0] == '\0') {
		return &root;
	}
	c = find(name);
	if (c != NULL) {
		return c;
	}
	c = calloc(1, sizeof(Category));
	c->name = copy(name);
	c->priority = PRIORITY_NOTSET;
	dot = strrchr(name, '.');
	parentName = dot != NULL ? strndup(name, (size_t)(dot - name)) : copy("");
	c->parent = GetCategoryInstance(parentName);
	free(parentName);
	c->next = categories;
	categories = c;
	return c;
}

void SetCategoryPriority(void *cat, int priority) {
	if (cat != NULL) {
		((Category *)cat)->priority = priority;
	}
}

void SetNonRootCategoryPriorities(int priority) {
	Category *c;
	for (c = categories; c != NULL; c = c->next) {
		c->priority = priority;
	}
}

void SetCategoryUsesExtendedInfo(void *cat, int usesExtendedInfo) {
	if (cat != NULL) {
		((Category *)cat)->usesExtendedInfo = usesExtendedInfo != 0;
	}
}

int GetCategoryUsesExtendedInfo(void *cat) {
	return cat != NULL && ((Category *)cat)->usesExtendedInfo;
}

static int chainedPriority(Category *c) {
	while (c->priority >= PRIORITY_NOTSET && c->parent != NULL) {
		c = c->parent;
	}
	return c->priority;
}

int IsCategoryInfoEnabled(void *cat) {
	return cat != NULL && chainedPriority((Category *)cat) >= PRIORITY_INFO;
}

void SetCategoryMetaData(void *cat, const char *schemaMd5, int useExtendedInfo, int numKeys) {
	Category *c = cat;
	if (c == NULL) {
		return;
	}
	snprintf(c->schemaMd5, sizeof(c->schemaMd5), "%s", schemaMd5 != NULL ? schemaMd5 : "");
	c->usesExtendedInfo = useExtendedInfo != 0;
	c->numKeys = numKeys;
}

/* The caller's buffer holds 32 characters and the terminator. */
void GetSchemaMd5(void *cat, char *md5) {
	if (md5 != NULL) {
		snprintf(md5, 33, "%s", cat != NULL ? ((Category *)cat)->schemaMd5 : "");
	}
}

/* A category has one appender of a name: adding it again (a second start in one process) resets it. */
static Appender *addAppender(Category *c, const char *name, int isNetwork) {
	Appender **last = &c->appenders;
	Appender *a;
	while (*last != NULL && strcmp((*last)->name, name != NULL ? name : "") != 0) {
		last = &(*last)->next;
	}
	if (*last == NULL) {
		*last = calloc(1, sizeof(Appender));
		(*last)->name = copy(name);
	}
	a = *last;
	a->isNetwork = isNetwork;
	free(a->url);
	a->url = copy("");
	free(a->filePath);
	a->filePath = NULL;
	return a;
}

void *AddNewS8AppenderWithS8LayoutToCategory(void *cat, const char *name, const char *url, const char *caBundlePath) {
	Appender *a;
	char dir[4096];
	const char *env = getenv("S8LOG_DIR");
	const char *slash = caBundlePath != NULL ? strrchr(caBundlePath, '/') : NULL;
	if (cat == NULL) {
		return NULL;
	}
	if (env != NULL && env[0] != '\0') {
		snprintf(dir, sizeof(dir), "%s", env);
	} else if (slash != NULL && slash > caBundlePath) {
		snprintf(dir, sizeof(dir), "%.*s", (int)(slash - caBundlePath), caBundlePath);
	} else {
		strcpy(dir, ".");
	}
	a = addAppender(cat, name, 1);
	free(a->url);
	a->url = copy(url);
	a->filePath = malloc(strlen(dir) + strlen(a->name) + 16);
	sprintf(a->filePath, "%s/s8log_%s.log", dir, a->name);
	return a;
}

void *AddNewConsoleAppenderWithS8LayoutToCategory(void *cat, const char *name) {
	return cat != NULL ? addAppender(cat, name, 0) : NULL;
}

void SetNetworkAppenderUrl(void *networkAppender, const char *serverUrl) {
	Appender *a = networkAppender;
	if (a != NULL) {
		free(a->url);
		a->url = copy(serverUrl);
	}
}

void *GetLogMessageWithTrackIdAndSchemaMd5(const char *trackId, const char *schemaMd5) {
	LogMessage *m = calloc(1, sizeof(LogMessage));
	m->trackId = copy(trackId);
	m->schemaMd5 = copy(schemaMd5);
	m->messageMd5 = copy("");
	return m;
}

void AddValueToLogMessage(void *logMessage, const char *value) {
	LogMessage *m = logMessage;
	if (m == NULL) {
		return;
	}
	m->values = realloc(m->values, sizeof(char *) * (size_t)(m->numValues + 1));
	m->values[m->numValues++] = copy(value);
}

void SetMessageMd5(void *logMessage, const char *messageMd5) {
	LogMessage *m = logMessage;
	if (m != NULL) {
		free(m->messageMd5);
		m->messageMd5 = copy(messageMd5);
	}
}

/* Always answers NULL, the message being gone. */
void *DeleteLogMessage(void *logMessage) {
	LogMessage *m = logMessage;
	int i;
	if (m == NULL) {
		return NULL;
	}
	for (i = 0; i < m->numValues; i++) {
		free(m->values[i]);
	}
	free(m->values);
	free(m->trackId);
	free(m->schemaMd5);
	free(m->messageMd5);
	free(m);
	return NULL;
}

/* The S8 layout. */
static void writeRecord(FILE *f, LogMessage *m) {
	int i;
	fprintf(f, "%ld|%s|%s", (long)time(NULL), m->schemaMd5, m->trackId);
	for (i = 0; i < m->numValues; i++) {
		fprintf(f, "|%s", m->values[i]);
	}
	fputc('\n', f);
}

static void append(Appender *a, Category *c, LogMessage *m) {
	FILE *f;
	if (!a->isNetwork) {
		printf("[S8Log %s] ", c->name);
		writeRecord(stdout, m);
		fflush(stdout);
		return;
	}
	f = fopen(a->filePath, "a");
	if (f == NULL) {
		fprintf(stderr, "[S8Log] cannot write %s\n", a->filePath);
		return;
	}
	fprintf(f, "%s\t%s\t%s\t", a->url, c->name, m->messageMd5);
	writeRecord(f, m);
	fclose(f);
}

/* Sent only when the category has info enabled; the message stays the caller's. */
void SendInfo(void *cat, void *logMessage) {
	Category *c = cat;
	Category *p;
	Appender *a;
	if (c == NULL || logMessage == NULL || !IsCategoryInfoEnabled(c)) {
		return;
	}
	for (p = c; p != NULL; p = p->parent) {
		for (a = p->appenders; a != NULL; a = a->next) {
			append(a, c, logMessage);
		}
	}
}
