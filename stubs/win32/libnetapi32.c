/* Stand-in for the Windows netapi32.dll calls that ZENRIVAN.Framework.Utils.Win32 declares:
 * NetShareEnum at level 2 lists the shares of FSQ_SHARES="Docs=C:\Docs;Music=D:\Music", read on
 * every call, in one buffer that NetApiBufferFree releases. Strings are UTF-16 as on Windows. */
#include <stdlib.h>
#include <string.h>
#include "wstr.h"

typedef struct {
	uint16_t *shi2_netname;
	uint32_t shi2_type;
	uint16_t *shi2_remark;
	uint32_t shi2_permissions, shi2_max_uses, shi2_current_uses;
	uint16_t *shi2_path, *shi2_passwd;
} SHARE_INFO_2;

/* The next "name=path" entry of *s: its name and the length of both parts; 0 at the end. */
static int entry(const char **s, const char **name, size_t *nlen, size_t *plen)
{
	while (*s && **s) {
		const char *end = strchr(*s, ';');
		size_t len = end ? (size_t)(end - *s) : strlen(*s);
		const char *eq = memchr(*s, '=', len);
		*name = *s;
		*s = end ? end + 1 : NULL;
		if (eq) {
			*nlen = eq - *name;
			*plen = len - *nlen - 1;
			return 1;
		}
	}
	return 0;
}

int NetShareEnum(const uint16_t *servername, uint32_t level, void **bufptr, uint32_t prefmaxlen,
	uint32_t *entriesread, uint32_t *totalentries, uint32_t *resume_handle)
{
	const char *s = getenv("FSQ_SHARES"), *p = s, *name;
	size_t n = 0, total, nlen, plen;
	SHARE_INFO_2 *info;
	uint16_t *w;
	if (level != 2)
		return 124; /* ERROR_INVALID_LEVEL */
	while (entry(&p, &name, &nlen, &plen))
		n++;
	total = n;
	/* The records, then an empty remark and the names and paths: never more 16-bit units than bytes. */
	info = calloc(1, total * sizeof *info + ((s ? strlen(s) : 0) + 2 * total + 1) * 2);
	w = (uint16_t *)(info + total) + 1;
	for (p = s, n = 0; entry(&p, &name, &nlen, &plen); n++) {
		info[n].shi2_remark = (uint16_t *)(info + total);
		info[n].shi2_max_uses = 0xFFFFFFFF;
		info[n].shi2_netname = w;
		w += to16(name, nlen, w, nlen + 1);
		info[n].shi2_path = w;
		w += to16(name + nlen + 1, plen, w, plen + 1);
	}
	*bufptr = info;
	*entriesread = *totalentries = n;
	if (resume_handle)
		*resume_handle = 0;
	return 0;
}

int NetApiBufferFree(void *Buffer)
{
	free(Buffer);
	return 0;
}
