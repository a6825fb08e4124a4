/* UTF-16 <-> UTF-8 for the Windows stand-ins in this folder: Windows passes 16-bit strings. */
#include <stddef.h>
#include <stdint.h>

/* UTF-16 w (null-ended) into UTF-8 o of n bytes. */
static void to8(const uint16_t *w, char *o, size_t n)
{
	size_t i = 0;
	for (; *w && i + 4 < n; w++) {
		uint32_t c = *w;
		if (c >= 0xD800 && c < 0xDC00 && w[1] >= 0xDC00 && w[1] < 0xE000)
			c = 0x10000 + ((c - 0xD800) << 10) + (*++w - 0xDC00);
		if (c < 0x80)
			o[i++] = c;
		else if (c < 0x800) {
			o[i++] = 0xC0 | c >> 6;
			o[i++] = 0x80 | (c & 63);
		} else if (c < 0x10000) {
			o[i++] = 0xE0 | c >> 12;
			o[i++] = 0x80 | (c >> 6 & 63);
			o[i++] = 0x80 | (c & 63);
		} else {
			o[i++] = 0xF0 | c >> 18;
			o[i++] = 0x80 | (c >> 12 & 63);
			o[i++] = 0x80 | (c >> 6 & 63);
			o[i++] = 0x80 | (c & 63);
		}
	}
	o[i] = 0;
}

/* At most len bytes of UTF-8 s into UTF-16 o of n units, null-ended; returns the units used with the null. */
static size_t to16(const char *s, size_t len, uint16_t *o, size_t n)
{
	const unsigned char *p = (const unsigned char *)s, *e = p + len;
	size_t i = 0;
	while (p < e && *p && i + 1 < n) {
		uint32_t c = *p++;
		int k = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
		if (k)
			c &= 0x3F >> k;
		for (; k && p < e; k--)
			c = c << 6 | (*p++ & 63);
		if (c >= 0x10000) {
			if (i + 2 >= n)
				break;
			o[i++] = 0xD800 + ((c - 0x10000) >> 10);
			o[i++] = 0xDC00 + ((c - 0x10000) & 0x3FF);
		} else
			o[i++] = c;
	}
	o[i] = 0;
	return i + 1;
}
