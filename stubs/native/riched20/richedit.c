/*
 * Stand-in for the RichEdit window of Windows (riched20.dll with the user32/gdi32 window calls that
 * 008_RenvarenControlsRichTextBox makes; its Renvaren.Controls.RichTextBox.dll.config routes
 * user32.dll and gdi32.dll here, and LoadLibrary("riched20") of the coredll stand-in loads this
 * library). The window draws nothing and takes no input: it keeps the text (paragraphs end in
 * CR), the selection, the modify flag, the event mask, the options, the zoom and one character
 * and one paragraph format for the whole text, and answers the messages 008 sends: WM_SETTEXT,
 * WM_GETTEXT, WM_GETTEXTLENGTH, WM_CLEAR, EM_SETSEL, EM_GETSEL, EM_EXSETSEL, EM_EXGETSEL,
 * EM_GETSELTEXT, EM_GETTEXTRANGE, EM_REPLACESEL, EM_STREAMIN and EM_STREAMOUT (plain text in the
 * host's ANSI code page, UTF-8 here, or UTF-16; RTF read for its text and written as plain RTF),
 * and the formatting messages. It notifies its parent as RichEdit does (EN_SELCHANGE through
 * WM_NOTIFY, EN_CHANGE through WM_COMMAND) when the event mask asks for it.
 * Window procedures can be replaced with SetWindowLongPtrW, also on the host's own window, which
 * this library only knows for the notifications it sends there. 008's procedures take 32-bit
 * parameters, so a pointer in a message is handed on in full to the RichEdit procedure from the
 * message in flight, and notification blocks live below 2 GB.
 */
#define _GNU_SOURCE
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>

typedef intptr_t (*WNDPROC)(void *hwnd, unsigned int msg, intptr_t wParam, intptr_t lParam);
typedef int (*STREAMCALLBACK)(intptr_t cookie, uint8_t *buf, int cb, int *transferred);

#pragma pack(push, 4)
typedef struct { intptr_t dwCookie; uint32_t dwError; STREAMCALLBACK pfnCallback; } EDITSTREAM;
#pragma pack(pop)
typedef struct { int32_t cpMin, cpMax; } CHARRANGE;
typedef struct { CHARRANGE chrg; uint16_t *lpstrText; } TEXTRANGE;
typedef struct { void *hwndFrom; uintptr_t idFrom; uint32_t code; } NMHDR;
typedef struct { NMHDR nmhdr; CHARRANGE chrg; uint16_t seltyp; } SELCHANGE;
typedef struct
{
	uint32_t cbSize, dwMask, dwEffects;
	int32_t yHeight, yOffset;
	uint32_t crTextColor;
	uint8_t bCharSet, bPitchAndFamily;
	uint16_t szFaceName[32];
	uint16_t wWeight;
	int16_t sSpacing;
	uint32_t crBackColor;
} CHARFORMAT2W;
typedef struct
{
	uint32_t cbSize, dwMask;
	uint16_t wNumbering, wReserved;
	int32_t dxStartIndent, dxRightIndent, dxOffset;
	uint16_t wAlignment;
	int16_t cTabCount;
	int32_t rgxTabs[32];
} PARAFORMAT;

enum
{
	WM_DESTROY = 0x02, WM_SETFOCUS = 0x07, WM_KILLFOCUS = 0x08, WM_SETTEXT = 0x0C, WM_GETTEXT = 0x0D,
	WM_GETTEXTLENGTH = 0x0E, WM_NOTIFY = 0x4E, WM_COMMAND = 0x111, WM_CLEAR = 0x303,
	EM_GETSEL = 0xB0, EM_SETSEL = 0xB1, EM_GETMODIFY = 0xB8, EM_SETMODIFY = 0xB9, EM_REPLACESEL = 0xC2,
	EM_EXGETSEL = 0x434, EM_EXSETSEL = 0x437, EM_GETCHARFORMAT = 0x43A, EM_GETEVENTMASK = 0x43B,
	EM_GETPARAFORMAT = 0x43D, EM_GETSELTEXT = 0x43E, EM_SETBKGNDCOLOR = 0x443, EM_SETCHARFORMAT = 0x444,
	EM_SETEVENTMASK = 0x445, EM_SETPARAFORMAT = 0x447, EM_STREAMIN = 0x449, EM_STREAMOUT = 0x44A,
	EM_GETTEXTRANGE = 0x44B, EM_SETOPTIONS = 0x44D, EM_GETOPTIONS = 0x44E, EM_AUTOURLDETECT = 0x45B,
	EM_GETZOOM = 0x4E0, EM_SETZOOM = 0x4E1,
	EN_CHANGE = 0x300, EN_SELCHANGE = 0x702, ENM_CHANGE = 1, ENM_SELCHANGE = 0x80000,
	SF_TEXT = 1, SF_RTF = 2, SF_UNICODE = 0x10, SFF_SELECTION = 0x8000,
	GWL_WNDPROC = -4, GWL_STYLE = -16, GWL_EXSTYLE = -20
};

typedef struct Window
{
	struct Window *next;
	void *parent;
	uintptr_t id;
	WNDPROC proc;
	uint32_t style, exStyle, eventMask, options, backColor;
	int x, y, cx, cy, modified, autoUrl, zoomNum, zoomDen;
	uint16_t *text;
	int len, cap;
	CHARRANGE sel;
	CHARFORMAT2W cf;
	PARAFORMAT pf;
} Window;

/* A window of the host (not of this library) whose procedure was replaced. */
typedef struct Hooked { struct Hooked *next; void *hwnd; WNDPROC proc; } Hooked;
/* A message being delivered, with its full parameters. */
typedef struct { void *hwnd; unsigned int msg; intptr_t wParam, lParam; } InFlight;

static Window *windows;
static Hooked *hooked;
static InFlight inFlight[64];
static int inFlightCount;
static uint8_t *lowBlock; /* notification blocks, below 2 GB */

static intptr_t RichEditProc(void *hwnd, unsigned int msg, intptr_t wParam, intptr_t lParam);
intptr_t SendMessageW(void *hwnd, unsigned int msg, intptr_t wParam, intptr_t lParam);

static Window *FindWindow_(void *hwnd)
{
	Window *w;
	for (w = windows; w && (void *)w != hwnd; w = w->next);
	return w;
}

static Hooked *FindHooked(void *hwnd)
{
	Hooked *h;
	for (h = hooked; h && h->hwnd != hwnd; h = h->next);
	return h;
}

/* The host's procedure as this library sees it: it answers nothing. */
static intptr_t HostProc(void *hwnd, unsigned int msg, intptr_t wParam, intptr_t lParam)
{
	return 0;
}

/* ---- text ---- */

static void Reserve(Window *w, int n)
{
	if (n > w->cap)
	{
		w->cap = n * 2 + 16;
		w->text = realloc(w->text, w->cap * sizeof(uint16_t));
	}
}

static void Notify(Window *w, CHARRANGE old, int changed)
{
	SELCHANGE *sc = (SELCHANGE *)lowBlock;
	if (changed)
		w->modified = 1;
	if (changed && (w->eventMask & ENM_CHANGE))
		SendMessageW(w->parent, WM_COMMAND, (intptr_t)((EN_CHANGE << 16) | (w->id & 0xFFFF)), (intptr_t)w);
	if ((w->eventMask & ENM_SELCHANGE) && sc && (old.cpMin != w->sel.cpMin || old.cpMax != w->sel.cpMax))
	{
		memset(sc, 0, sizeof *sc);
		sc->nmhdr.hwndFrom = w;
		sc->nmhdr.idFrom = w->id;
		sc->nmhdr.code = EN_SELCHANGE;
		sc->chrg = w->sel;
		sc->seltyp = w->sel.cpMin == w->sel.cpMax ? 0 : 1;
		SendMessageW(w->parent, WM_NOTIFY, (intptr_t)w->id, (intptr_t)sc);
	}
}

static void SetSel(Window *w, int start, int end)
{
	int t;
	if (start < 0)
		start = end = w->sel.cpMax;
	if (end < 0 || end > w->len)
		end = w->len;
	if (start > w->len)
		start = w->len;
	if (start > end)
		t = start, start = end, end = t;
	w->sel.cpMin = start;
	w->sel.cpMax = end;
}

/* Puts s (n units; CR LF and LF become CR) in place of the selection, or of everything. */
static void Replace(Window *w, const uint16_t *s, int n, int all)
{
	int i, k = 0, from = all ? 0 : w->sel.cpMin, to = all ? w->len : w->sel.cpMax;
	uint16_t *tmp = malloc((n + 1) * sizeof(uint16_t));
	for (i = 0; i < n; i++)
		if (!(s[i] == '\r' && i + 1 < n && s[i + 1] == '\n'))
			tmp[k++] = s[i] == '\n' ? '\r' : s[i];
	Reserve(w, w->len - (to - from) + k);
	memmove(w->text + from + k, w->text + to, (w->len - to) * sizeof(uint16_t));
	memcpy(w->text + from, tmp, k * sizeof(uint16_t));
	w->len += k - (to - from);
	free(tmp);
	w->sel.cpMin = w->sel.cpMax = all ? 0 : from + k;
}

static int Length16(const uint16_t *s)
{
	int n = 0;
	while (s && s[n])
		n++;
	return n;
}

static int CopyOut(Window *w, int from, int to, uint16_t *buf, int max)
{
	int n = to - from;
	if (buf == NULL)
		return 0;
	if (max >= 0 && n > max - 1)
		n = max - 1 < 0 ? 0 : max - 1;
	memcpy(buf, w->text + from, n * sizeof(uint16_t));
	buf[n] = 0;
	return n;
}

/* ---- byte buffers and encodings ---- */

typedef struct { uint8_t *p; int n, cap; } Bytes;

static void Put(Bytes *b, const void *p, int n)
{
	if (b->n + n > b->cap)
	{
		b->cap = (b->n + n) * 2 + 64;
		b->p = realloc(b->p, b->cap);
	}
	memcpy(b->p + b->n, p, n);
	b->n += n;
}

static void PutStr(Bytes *b, const char *s)
{
	Put(b, s, strlen(s));
}

static void PutUnit(Bytes *b, uint16_t c)
{
	Put(b, &c, 2);
}

/* UTF-8 to UTF-16 units (a byte that is no valid UTF-8 stands for itself, as in Latin-1). */
static void DecodeUtf8(const uint8_t *s, int n, Bytes *out)
{
	int i = 0, k, need;
	uint32_t c;
	while (i < n)
	{
		c = s[i];
		need = c >= 0xF0 && c < 0xF8 ? 3 : c >= 0xE0 && c < 0xF0 ? 2 : c >= 0xC0 && c < 0xE0 ? 1 : 0;
		if (need && i + need < n)
		{
			c &= 0x3F >> need;
			for (k = 1; k <= need && (s[i + k] & 0xC0) == 0x80; k++)
				c = (c << 6) | (s[i + k] & 0x3F);
			if (k > need)
			{
				i += need + 1;
				if (c >= 0x10000)
				{
					PutUnit(out, 0xD800 + ((c - 0x10000) >> 10));
					c = 0xDC00 + ((c - 0x10000) & 0x3FF);
				}
				PutUnit(out, (uint16_t)c);
				continue;
			}
			c = s[i];
		}
		PutUnit(out, (uint16_t)c);
		i++;
	}
}

static void EncodeUtf8(const uint16_t *s, int n, Bytes *out)
{
	int i;
	uint32_t c;
	uint8_t b[4];
	for (i = 0; i < n; i++)
	{
		c = s[i];
		if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
			c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
		if (c < 0x80)
			b[0] = c, Put(out, b, 1);
		else if (c < 0x800)
			b[0] = 0xC0 | c >> 6, b[1] = 0x80 | (c & 0x3F), Put(out, b, 2);
		else if (c < 0x10000)
			b[0] = 0xE0 | c >> 12, b[1] = 0x80 | ((c >> 6) & 0x3F), b[2] = 0x80 | (c & 0x3F), Put(out, b, 3);
		else
			b[0] = 0xF0 | c >> 18, b[1] = 0x80 | ((c >> 12) & 0x3F), b[2] = 0x80 | ((c >> 6) & 0x3F),
			b[3] = 0x80 | (c & 0x3F), Put(out, b, 4);
	}
}

/* The text of an RTF document: groups marked \* and the font, colour, style, info and picture
   tables are skipped; \par and \line end a paragraph, \tab is a tab, \'hh a Latin-1 character,
   \uN a Unicode character (followed by \ucN fallback characters, 1 by default). The one
   character format is the first font's face, the colour of \cf in the colour table, and the last
   \fs, \b, \i and \ul. */
static void ReadRtf(const uint8_t *s, int n, Bytes *out, CHARFORMAT2W *cf)
{
	static const char *skipped[] = { "fonttbl", "colortbl", "stylesheet", "info", "pict",
		"header", "footer", "listtable", "listoverridetable", NULL };
	int skipAt[256], depth = 0, skip = -1, uc = 1, pending = 0, i = 0, k, neg, digits;
	int table = 0 /* 1 font table, 2 colour table */, nface = 0, ncol = 0, color = 0;
	uint32_t col[16] = { 0 }, cur = 0;
	uint16_t face[32];
	char word[32];
	long param;
	cf->dwEffects &= ~7u;
	while (i < n)
	{
		uint8_t c = s[i++];
		if (c == '{')
		{
			if (depth < 255)
				skipAt[depth] = skip;
			depth++;
		}
		else if (c == '}')
		{
			depth--;
			skip = depth >= 0 && depth < 256 ? skipAt[depth] : -1;
			pending = 0;
			if (skip < 0)
				table = 0;
		}
		else if (c == '\r' || c == '\n')
			continue;
		else if (c == '\\' && i < n)
		{
			c = s[i++];
			if (c == '*')
			{
				if (skip < 0)
					skip = depth;
			}
			else if (c == '\'' && i + 1 < n)
			{
				char hex[3] = { (char)s[i], (char)s[i + 1], 0 };
				i += 2;
				if (pending > 0)
					pending--;
				else if (skip < 0)
					PutUnit(out, (uint16_t)strtol(hex, NULL, 16));
			}
			else if ((c | 0x20) >= 'a' && (c | 0x20) <= 'z')
			{
				k = 0;
				word[k++] = c;
				while (i < n && (s[i] | 0x20) >= 'a' && (s[i] | 0x20) <= 'z' && k < 31)
					word[k++] = s[i++];
				word[k] = 0;
				neg = i < n && s[i] == '-';
				if (neg)
					i++;
				for (param = 0, k = 0; i < n && s[i] >= '0' && s[i] <= '9'; i++, k++)
					param = param * 10 + (s[i] - '0');
				if (neg)
					param = -param;
				if (i < n && s[i] == ' ')
					i++;
				digits = k;
				for (k = 0; skipped[k] && strcmp(skipped[k], word); k++);
				if (skipped[k] && skip < 0)
					skip = depth, table = k < 2 ? k + 1 : 0;
				if (table == 2 && (!strcmp(word, "red") || !strcmp(word, "green") || !strcmp(word, "blue")))
					cur |= (uint32_t)(param & 255) << (word[0] == 'r' ? 0 : word[0] == 'g' ? 8 : 16);
				if (skip >= 0)
					continue;
				if (!strcmp(word, "fs"))
					cf->yHeight = (int32_t)param * 10;
				else if (!strcmp(word, "b") || !strcmp(word, "i") || !strcmp(word, "ul") || !strcmp(word, "ulnone"))
				{
					k = word[0] == 'b' ? 1 : word[0] == 'i' ? 2 : 4;
					cf->dwEffects = strcmp(word, "ulnone") && (digits == 0 || param) ? cf->dwEffects | k : cf->dwEffects & ~k;
				}
				else if (!strcmp(word, "cf"))
					color = (int)param;
				else if (!strcmp(word, "par") || !strcmp(word, "line"))
					PutUnit(out, '\r');
				else if (!strcmp(word, "tab"))
					PutUnit(out, '\t');
				else if (!strcmp(word, "uc"))
					uc = (int)param;
				else if (!strcmp(word, "u"))
				{
					PutUnit(out, (uint16_t)(param < 0 ? param + 65536 : param));
					pending = uc;
				}
			}
			else if (c == '\r' || c == '\n')
			{
				if (skip < 0)
					PutUnit(out, '\r');
			}
			else if (pending > 0)
				pending--;
			else if (skip < 0)
				PutUnit(out, c);
		}
		else if (pending > 0)
			pending--;
		else if (skip < 0)
			PutUnit(out, c);
		else if (table == 2 && c == ';' && ncol < 16)
			col[ncol++] = cur, cur = 0;
		else if (table == 1 && nface >= 0 && c == ';')
			face[nface] = 0, memcpy(cf->szFaceName, face, sizeof face), nface = -1;
		else if (table == 1 && nface >= 0 && nface < 31 && (nface > 0 || c != ' '))
			face[nface++] = c;
	}
	if (color > 0 && color < ncol)
		cf->crTextColor = col[color], cf->dwEffects &= ~0x40000000u;
	else
		cf->dwEffects |= 0x40000000; /* automatic text colour */
}

static void WriteRtf(Window *w, int from, int to, Bytes *out)
{
	char face[64], tmp[64];
	uint32_t e = w->cf.dwEffects, c = w->cf.crTextColor;
	int i;
	for (i = 0; i < 31 && w->cf.szFaceName[i]; i++)
		face[i] = w->cf.szFaceName[i] < 0x80 ? (char)w->cf.szFaceName[i] : '?';
	face[i] = 0;
	PutStr(out, "{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 ");
	PutStr(out, face);
	sprintf(tmp, ";}}{\\colortbl ;\\red%u\\green%u\\blue%u;}", c & 255, (c >> 8) & 255, (c >> 16) & 255);
	PutStr(out, tmp);
	sprintf(tmp, "\\f0\\fs%d\\cf%d%s%s%s ", w->cf.yHeight / 10, e & 0x40000000 ? 0 : 1, e & 1 ? "\\b" : "",
		e & 2 ? "\\i" : "", e & 4 ? "\\ul" : "");
	PutStr(out, tmp);
	for (i = from; i < to; i++)
	{
		uint16_t c = w->text[i];
		if (c == '\\' || c == '{' || c == '}')
			tmp[0] = '\\', tmp[1] = (char)c, Put(out, tmp, 2);
		else if (c == '\r')
			PutStr(out, "\\par\r\n");
		else if (c == '\t')
			PutStr(out, "\\tab ");
		else if (c >= 0x80)
			sprintf(tmp, "\\u%d?", (int16_t)c), PutStr(out, tmp);
		else
			tmp[0] = (char)c, Put(out, tmp, 1);
	}
	PutStr(out, "}");
}

static intptr_t StreamIn(Window *w, int flags, EDITSTREAM *es)
{
	Bytes in = { 0 }, text = { 0 };
	uint8_t buf[4096];
	int got;
	CHARRANGE old = w->sel;
	es->dwError = 0;
	do
	{
		got = 0;
		if ((es->dwError = es->pfnCallback(es->dwCookie, buf, sizeof buf, &got)) != 0)
			break;
		if (got > 0)
			Put(&in, buf, got);
	} while (got > 0);
	if (es->dwError == 0)
	{
		if (flags & SF_RTF)
			ReadRtf(in.p, in.n, &text, &w->cf);
		else if (flags & SF_UNICODE)
			Put(&text, in.p, in.n & ~1);
		else
			DecodeUtf8(in.p, in.n, &text);
		Replace(w, (uint16_t *)text.p, text.n / 2, !(flags & SFF_SELECTION));
		Notify(w, old, 1);
	}
	free(in.p);
	free(text.p);
	return es->dwError ? 0 : text.n / 2;
}

static intptr_t StreamOut(Window *w, int flags, EDITSTREAM *es)
{
	Bytes out = { 0 }, units = { 0 };
	int from = (flags & SFF_SELECTION) ? w->sel.cpMin : 0, to = (flags & SFF_SELECTION) ? w->sel.cpMax : w->len;
	int i, done = 0, chunk, put;
	if (flags & SF_RTF)
		WriteRtf(w, from, to, &out);
	else
	{
		for (i = from; i < to; i++)
		{
			if (w->text[i] == '\r')
				PutUnit(&units, '\r'), PutUnit(&units, '\n');
			else
				PutUnit(&units, w->text[i]);
		}
		if (flags & SF_UNICODE)
			Put(&out, units.p, units.n);
		else
			EncodeUtf8((uint16_t *)units.p, units.n / 2, &out);
	}
	es->dwError = 0;
	while (done < out.n)
	{
		chunk = out.n - done > 4096 ? 4096 : out.n - done;
		put = 0;
		if ((es->dwError = es->pfnCallback(es->dwCookie, out.p + done, chunk, &put)) != 0 || put <= 0)
			break;
		done += put;
	}
	free(out.p);
	free(units.p);
	return done;
}

/* ---- the RichEdit window procedure ---- */

static intptr_t RichEditProc(void *hwnd, unsigned int msg, intptr_t wParam, intptr_t lParam)
{
	Window *w = FindWindow_(hwnd);
	CHARRANGE old;
	intptr_t r;
	if (w == NULL)
		return 0;
	old = w->sel;
	switch (msg)
	{
	case WM_SETTEXT:
		Replace(w, (uint16_t *)lParam, Length16((uint16_t *)lParam), 1);
		Notify(w, old, 1);
		return 1;
	case WM_GETTEXT:
		return CopyOut(w, 0, w->len, (uint16_t *)lParam, (int)wParam);
	case WM_GETTEXTLENGTH:
		return w->len;
	case WM_CLEAR:
		Replace(w, NULL, 0, 0);
		Notify(w, old, old.cpMin != old.cpMax);
		return 0;
	case EM_REPLACESEL:
		Replace(w, (uint16_t *)lParam, Length16((uint16_t *)lParam), 0);
		Notify(w, old, 1);
		return 0;
	case EM_SETSEL:
		SetSel(w, (int)wParam, (int)lParam);
		Notify(w, old, 0);
		return 0;
	case EM_EXSETSEL:
		SetSel(w, ((CHARRANGE *)lParam)->cpMin, ((CHARRANGE *)lParam)->cpMax);
		Notify(w, old, 0);
		return w->sel.cpMax;
	case EM_GETSEL:
		if (wParam)
			*(int32_t *)wParam = w->sel.cpMin;
		if (lParam)
			*(int32_t *)lParam = w->sel.cpMax;
		return w->sel.cpMax > 0xFFFF ? -1 : (w->sel.cpMax << 16) | w->sel.cpMin;
	case EM_EXGETSEL:
		*(CHARRANGE *)lParam = w->sel;
		return 0;
	case EM_GETSELTEXT:
		return CopyOut(w, w->sel.cpMin, w->sel.cpMax, (uint16_t *)lParam, -1);
	case EM_GETTEXTRANGE:
	{
		TEXTRANGE *tr = (TEXTRANGE *)lParam;
		int from = tr->chrg.cpMin < 0 ? 0 : tr->chrg.cpMin, to = tr->chrg.cpMax;
		if (to < 0 || to > w->len)
			to = w->len;
		return from > to ? 0 : CopyOut(w, from, to, tr->lpstrText, -1);
	}
	case EM_STREAMIN:
		return StreamIn(w, (int)wParam, (EDITSTREAM *)lParam);
	case EM_STREAMOUT:
		return StreamOut(w, (int)wParam, (EDITSTREAM *)lParam);
	case EM_GETMODIFY:
		return w->modified ? -1 : 0;
	case EM_SETMODIFY:
		w->modified = wParam != 0;
		return 0;
	case EM_SETEVENTMASK:
		r = w->eventMask;
		w->eventMask = (uint32_t)lParam;
		return r;
	case EM_GETEVENTMASK:
		return w->eventMask;
	case EM_SETOPTIONS: /* ECOOP_SET, _OR, _AND, _XOR */
		w->options = wParam == 1 ? (uint32_t)lParam : wParam == 2 ? w->options | (uint32_t)lParam
			: wParam == 3 ? w->options & (uint32_t)lParam : w->options ^ (uint32_t)lParam;
		return w->options;
	case EM_GETOPTIONS:
		return w->options;
	case EM_AUTOURLDETECT:
		w->autoUrl = wParam != 0;
		return 0;
	case EM_SETBKGNDCOLOR:
		r = w->backColor;
		w->backColor = wParam ? 0xFFFFFF : (uint32_t)lParam;
		return r;
	case EM_SETZOOM:
		if (wParam < 0 || lParam < 0 || (wParam && !lParam))
			return 0;
		w->zoomNum = (int)wParam;
		w->zoomDen = (int)lParam;
		return 1;
	case EM_GETZOOM:
		*(int32_t *)wParam = w->zoomNum;
		*(int32_t *)lParam = w->zoomDen;
		return 1;
	case EM_SETCHARFORMAT:
	{
		CHARFORMAT2W *cf = (CHARFORMAT2W *)lParam;
		uint32_t m = cf->dwMask, effects = 0x0000003F | 0x40000000 | 0x04000000;
		if (!(cf->cbSize >= sizeof(CHARFORMAT2W)))
			m &= ~0x04000000;
		/* each CFM_ bit of an effect is that CFE_ bit (CFM_COLOR is CFE_AUTOCOLOR, CFM_BACKCOLOR
		   CFE_AUTOBACKCOLOR) */
		w->cf.dwEffects = (w->cf.dwEffects & ~(m & effects)) | (cf->dwEffects & m & effects);
		if (m & 0x40000000)
			w->cf.crTextColor = cf->crTextColor;
		if (m & 0x80000000)
			w->cf.yHeight = cf->yHeight;
		if (m & 0x20000000)
			memcpy(w->cf.szFaceName, cf->szFaceName, sizeof cf->szFaceName);
		if (m & 0x08000000)
			w->cf.bCharSet = cf->bCharSet;
		if (m & 0x04000000)
			w->cf.crBackColor = cf->crBackColor;
		return 1;
	}
	case EM_GETCHARFORMAT:
	{
		CHARFORMAT2W *cf = (CHARFORMAT2W *)lParam;
		uint32_t size = cf->cbSize < sizeof(CHARFORMAT2W) ? cf->cbSize : sizeof(CHARFORMAT2W);
		memcpy((uint8_t *)cf + 4, (uint8_t *)&w->cf + 4, size - 4);
		cf->dwMask = size >= sizeof(CHARFORMAT2W) ? 0xFC00003F : 0xF800003F;
		return cf->dwMask;
	}
	case EM_SETPARAFORMAT:
	{
		PARAFORMAT *pf = (PARAFORMAT *)lParam;
		if (pf->dwMask & 0x20) /* PFM_NUMBERING */
			w->pf.wNumbering = pf->wNumbering;
		if (pf->dwMask & 0x1)
			w->pf.dxStartIndent = pf->dxStartIndent;
		if (pf->dwMask & 0x4)
			w->pf.dxOffset = pf->dxOffset;
		if (pf->dwMask & 0x8)
			w->pf.wAlignment = pf->wAlignment;
		return 1;
	}
	case EM_GETPARAFORMAT:
		memcpy((uint8_t *)lParam + 4, (uint8_t *)&w->pf + 4, sizeof(PARAFORMAT) - 4);
		return w->pf.dwMask;
	}
	return 0;
}

/* ---- user32 and gdi32 ---- */

void *CreateWindowExW(uint32_t exStyle, const uint16_t *className, const uint16_t *windowName,
	uint32_t style, int x, int y, int cx, int cy, void *parent, void *menu, void *instance, void *param)
{
	static const char *classes[] = { "RICHEDIT50W", "RICHEDIT20W", "RICHEDIT50A", "RICHEDIT20A", NULL };
	static const uint16_t face[] = { 'A', 'r', 'i', 'a', 'l', 0 };
	Window *w;
	int i, k;
	for (k = 0; classes[k]; k++)
	{
		for (i = 0; classes[k][i] && className && className[i] == (uint16_t)classes[k][i]; i++);
		if (!classes[k][i] && className[i] == 0)
			break;
	}
	if (!classes[k])
		return NULL;
	if (lowBlock == NULL)
	{
		lowBlock = mmap(NULL, 4096, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS | MAP_32BIT, -1, 0);
		if (lowBlock == MAP_FAILED)
			lowBlock = NULL;
	}
	w = calloc(1, sizeof *w);
	w->parent = parent;
	w->id = (uintptr_t)menu;
	w->proc = RichEditProc;
	w->style = style;
	w->exStyle = exStyle;
	w->x = x; w->y = y; w->cx = cx; w->cy = cy;
	w->backColor = 0xFFFFFF;
	w->cf.cbSize = sizeof w->cf;
	w->cf.dwEffects = 0x40000000 | 0x04000000; /* automatic text and back colour */
	w->cf.yHeight = 200;
	memcpy(w->cf.szFaceName, face, sizeof face);
	w->pf.cbSize = sizeof w->pf;
	w->pf.dwMask = 0x2D; /* indent, offset, alignment, numbering */
	w->pf.wAlignment = 1;
	Reserve(w, 16);
	w->next = windows;
	windows = w;
	return w;
}

intptr_t CallWindowProcW(WNDPROC proc, void *hwnd, unsigned int msg, intptr_t wParam, intptr_t lParam)
{
	int i;
	if (proc == NULL)
		return 0;
	if (proc == RichEditProc)
		for (i = inFlightCount - 1; i >= 0; i--)
			if (inFlight[i].hwnd == hwnd && inFlight[i].msg == msg)
			{
				if ((uint32_t)inFlight[i].wParam == (uint32_t)wParam)
					wParam = inFlight[i].wParam;
				if ((uint32_t)inFlight[i].lParam == (uint32_t)lParam)
					lParam = inFlight[i].lParam;
				break;
			}
	return (int)proc(hwnd, msg, wParam, lParam); /* 008's procedures answer an int */
}

intptr_t SendMessageW(void *hwnd, unsigned int msg, intptr_t wParam, intptr_t lParam)
{
	Window *w = FindWindow_(hwnd);
	Hooked *h = w ? NULL : FindHooked(hwnd);
	WNDPROC proc = w ? w->proc : h ? h->proc : NULL;
	intptr_t r;
	if (proc == NULL || inFlightCount >= 64)
		return 0;
	inFlight[inFlightCount].hwnd = hwnd;
	inFlight[inFlightCount].msg = msg;
	inFlight[inFlightCount].wParam = wParam;
	inFlight[inFlightCount].lParam = lParam;
	inFlightCount++;
	r = (int)proc(hwnd, msg, wParam, lParam);
	inFlightCount--;
	return r;
}

intptr_t DefWindowProcW(void *hwnd, unsigned int msg, intptr_t wParam, intptr_t lParam)
{
	return 0;
}

intptr_t SetWindowLongPtrW(void *hwnd, int index, intptr_t value)
{
	Window *w = FindWindow_(hwnd);
	Hooked *h, **p;
	intptr_t old = 0;
	if (w && index == GWL_WNDPROC)
		old = (intptr_t)w->proc, w->proc = (WNDPROC)value;
	else if (w && index == GWL_STYLE)
		old = w->style, w->style = (uint32_t)value;
	else if (w && index == GWL_EXSTYLE)
		old = w->exStyle, w->exStyle = (uint32_t)value;
	else if (!w && hwnd && index == GWL_WNDPROC)
	{
		h = FindHooked(hwnd);
		old = h ? (intptr_t)h->proc : (intptr_t)HostProc;
		if ((WNDPROC)value == HostProc)
		{
			for (p = &hooked; *p && *p != h; p = &(*p)->next);
			if (*p)
				*p = h->next, free(h);
		}
		else
		{
			if (h == NULL)
				h = calloc(1, sizeof *h), h->hwnd = hwnd, h->next = hooked, hooked = h;
			h->proc = (WNDPROC)value;
		}
	}
	return old;
}

intptr_t GetWindowLongPtrW(void *hwnd, int index)
{
	Window *w = FindWindow_(hwnd);
	if (w == NULL)
		return 0;
	return index == GWL_WNDPROC ? (intptr_t)w->proc : index == GWL_STYLE ? w->style
		: index == GWL_EXSTYLE ? w->exStyle : 0;
}

int DestroyWindow(void *hwnd)
{
	Window *w = FindWindow_(hwnd), **p;
	if (w == NULL)
		return 0;
	SendMessageW(w, WM_DESTROY, 0, 0);
	for (p = &windows; *p != w; p = &(*p)->next);
	*p = w->next;
	free(w->text);
	free(w);
	return 1;
}

int SetWindowPos(void *hwnd, void *after, int x, int y, int cx, int cy, unsigned int flags)
{
	Window *w = FindWindow_(hwnd);
	if (w == NULL)
		return 0;
	if (!(flags & 0x2)) /* SWP_NOMOVE */
		w->x = x, w->y = y;
	if (!(flags & 0x1)) /* SWP_NOSIZE */
		w->cx = cx, w->cy = cy;
	return 1;
}

void *SetFocus(void *hwnd)
{
	static void *focus;
	void *old = focus;
	if (hwnd == focus)
		return old;
	focus = hwnd;
	if (old && FindWindow_(old))
		SendMessageW(old, WM_KILLFOCUS, (intptr_t)hwnd, 0);
	if (FindWindow_(hwnd))
		SendMessageW(hwnd, WM_SETFOCUS, (intptr_t)old, 0);
	return old;
}

/* The screen's device context: 96 pixels per logical inch. */
static char screenDC;

void *GetDC(void *hwnd)
{
	return &screenDC;
}

int ReleaseDC(void *hwnd, void *dc)
{
	return dc == &screenDC;
}

int GetDeviceCaps(void *dc, int index)
{
	return dc == &screenDC && (index == 88 || index == 90) ? 96 : 0;
}
