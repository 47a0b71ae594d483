/* Stand-in for the Win32 entry points that NativeGdi.cs and CaretTextBox.cs declare (gdi32, user32,
 * imm32, msimg32), which Linux lacks. Mapped to this library by <dllmap> in src/App.config.
 * EnumFontFamiliesEx reports the installed families through fontconfig; the other functions keep the
 * state they are given (fonts, DC colours and modes, caret, IME contexts) and draw nothing.
 * Calling shapes follow the C# declarations: strings of CharSet.Auto arrive as UTF-8 on Mono,
 * CharSet.Unicode as UTF-16; bool is a 4-byte BOOL; RectangleLong has 64-bit edges. */
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <fontconfig/fontconfig.h>

typedef uint16_t WCHAR;

typedef struct {
	int32_t lfHeight, lfWidth, lfEscapement, lfOrientation, lfWeight;
	uint8_t lfItalic, lfUnderline, lfStrikeOut, lfCharSet, lfOutPrecision, lfClipPrecision, lfQuality, lfPitchAndFamily;
	WCHAR lfFaceName[32];
} LOGFONTW;

typedef struct {
	LOGFONTW elfLogFont;
	WCHAR elfFullName[64], elfStyle[32], elfScript[32];
} ENUMLOGFONTEXW;

typedef struct {
	int32_t tmHeight, tmAscent, tmDescent, tmInternalLeading, tmExternalLeading, tmAveCharWidth, tmMaxCharWidth,
		tmWeight, tmOverhang, tmDigitizedAspectX, tmDigitizedAspectY;
	WCHAR tmFirstChar, tmLastChar, tmDefaultChar, tmBreakChar;
	uint8_t tmItalic, tmUnderlined, tmStruckOut, tmPitchAndFamily, tmCharSet;
	uint32_t ntmFlags, ntmSizeEM, ntmCellHeight, ntmAvgWidth;
	uint32_t fsUsb[4], fsCsb[2];
} NEWTEXTMETRICEXW;

typedef struct { int32_t cx, cy; } SIZE;
typedef struct { int64_t left, top, right, bottom; } RECTLONG;
typedef int (*FONTENUMPROCW)(const ENUMLOGFONTEXW *, const NEWTEXTMETRICEXW *, uint32_t, intptr_t);

/* ---- GDI objects and device contexts ---- */

typedef struct Font { struct Font *next; LOGFONTW lf; } Font;
typedef struct Dc { struct Dc *next; void *hdc; Font *font; uint32_t text, back; int mode; } Dc;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static Font stock_font = { NULL, { 16, 0, 0, 0, 400 } }; /* the system font every DC starts with */
static Font *fonts;
static Dc *dcs;

static Font *find_font(void *h)
{
	Font *f;
	if (h == &stock_font) return &stock_font;
	for (f = fonts; f; f = f->next) if (f == h) return f;
	return NULL;
}

static Dc *get_dc(void *hdc)
{
	Dc *d;
	for (d = dcs; d; d = d->next) if (d->hdc == hdc) return d;
	d = calloc(1, sizeof *d);
	d->hdc = hdc; d->font = &stock_font; d->text = 0; d->back = 0xFFFFFF; d->mode = 2; /* OPAQUE */
	d->next = dcs; dcs = d;
	return d;
}

void *CreateFontIndirect(const LOGFONTW *lf)
{
	Font *f;
	if (!lf) return NULL;
	f = malloc(sizeof *f);
	f->lf = *lf;
	pthread_mutex_lock(&lock);
	f->next = fonts; fonts = f;
	pthread_mutex_unlock(&lock);
	return f;
}

int DeleteObject(void *obj)
{
	Font **p; Dc *d; int ok = 0;
	pthread_mutex_lock(&lock);
	for (p = &fonts; *p; p = &(*p)->next) {
		if (*p != obj) continue;
		*p = (*p)->next;
		for (d = dcs; d; d = d->next) if (d->font == obj) d->font = &stock_font;
		free(obj); ok = 1;
		break;
	}
	pthread_mutex_unlock(&lock);
	return ok;
}

void *SelectObject(void *hdc, void *obj)
{
	Font *f, *prev = NULL; Dc *d;
	pthread_mutex_lock(&lock);
	if (hdc && (f = find_font(obj))) {
		d = get_dc(hdc);
		prev = d->font; d->font = f;
	}
	pthread_mutex_unlock(&lock);
	return prev;
}

uint32_t SetTextColor(void *hdc, uint32_t color)
{
	uint32_t prev = 0xFFFFFFFF; /* CLR_INVALID */
	Dc *d;
	pthread_mutex_lock(&lock);
	if (hdc) { d = get_dc(hdc); prev = d->text; d->text = color; }
	pthread_mutex_unlock(&lock);
	return prev;
}

uint32_t SetBkColor(void *hdc, uint32_t color)
{
	uint32_t prev = 0xFFFFFFFF;
	Dc *d;
	pthread_mutex_lock(&lock);
	if (hdc) { d = get_dc(hdc); prev = d->back; d->back = color; }
	pthread_mutex_unlock(&lock);
	return prev;
}

uint32_t SetBkMode(void *hdc, int mode)
{
	uint32_t prev = 0;
	Dc *d;
	pthread_mutex_lock(&lock);
	if (hdc && (mode == 1 || mode == 2)) { d = get_dc(hdc); prev = d->mode; d->mode = mode; }
	pthread_mutex_unlock(&lock);
	return prev;
}

static int font_height(void *hdc)
{
	int h;
	pthread_mutex_lock(&lock);
	h = abs(get_dc(hdc)->font->lf.lfHeight);
	pthread_mutex_unlock(&lock);
	return h ? h : 16;
}

/* Ideographs, kana, hangul and full-width forms take the font height; other characters half of it. */
static int is_wide(unsigned c)
{
	return (c >= 0x1100 && c <= 0x115F) || (c >= 0x2E80 && c <= 0xA4CF) || (c >= 0xAC00 && c <= 0xD7A3)
		|| (c >= 0xF900 && c <= 0xFAFF) || (c >= 0xFE30 && c <= 0xFE4F) || (c >= 0xFF00 && c <= 0xFF60)
		|| (c >= 0xFFE0 && c <= 0xFFE6) || (c >= 0xD800 && c <= 0xDBFF);
}

int GetTextExtentPoint(void *hdc, const WCHAR *text, int count, SIZE *size)
{
	int h, i, w = 0;
	if (!hdc || !size || count < 0 || (count && !text)) return 0;
	h = font_height(hdc);
	for (i = 0; i < count; i++) {
		if (text[i] >= 0xDC00 && text[i] <= 0xDFFF) continue; /* low half of a pair counted with the high */
		w += is_wide(text[i]) ? h : (h + 1) / 2;
	}
	size->cx = w; size->cy = h;
	return 1;
}

int TextOut(void *hdc, int x, int y, const char *text, int count)
{
	return hdc && count >= 0;
}

int DrawText(void *hdc, const char *text, int count, RECTLONG *rect, uint32_t format)
{
	return hdc && rect ? font_height(hdc) : 0; /* the height of the text, as Win32 returns */
}

int TransparentBlt(void *dest, int dx, int dy, int dw, int dh, void *src, int sx, int sy, int sw, int sh, uint32_t color)
{
	return dest && src;
}

/* ---- font enumeration (fontconfig) ---- */

static const struct { const char *lang; uint8_t charset; const char *script; } charsets[] = {
	{ "en", 0, "Western" }, { "pl", 238, "Central European" }, { "ru", 204, "Cyrillic" }, { "el", 161, "Greek" },
	{ "tr", 162, "Turkish" }, { "he", 177, "Hebrew" }, { "ar", 178, "Arabic" }, { "lt", 186, "Baltic" },
	{ "vi", 163, "Vietnamese" }, { "th", 222, "Thai" }, { "ja", 128, "Japanese" }, { "ko", 129, "Hangul" },
	{ "zh-cn", 134, "CHINESE_GB2312" }, { "zh-tw", 136, "CHINESE_BIG5" },
};
#define NCHARSETS (sizeof charsets / sizeof charsets[0])

typedef struct { char *name; uint32_t sets; int type, fixed, pixels; } Family;

static void to_utf16(WCHAR *out, int size, const char *s)
{
	const unsigned char *p = (const unsigned char *)s;
	int n = 0;
	while (*p && n < size - 1) {
		unsigned c = *p++;
		int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
		if (more) c &= 0x3F >> more;
		while (more-- && (*p & 0xC0) == 0x80) c = (c << 6) | (*p++ & 0x3F);
		if (c >= 0x10000) {
			if (n + 2 > size - 1) break;
			c -= 0x10000;
			out[n++] = 0xD800 | (c >> 10); c = 0xDC00 | (c & 0x3FF);
		}
		out[n++] = (WCHAR)c;
	}
	out[n] = 0;
}

static int compare_family(const void *a, const void *b)
{
	return strcmp(((const Family *)a)->name, ((const Family *)b)->name);
}

static int wide_equal(const WCHAR *a, const WCHAR *b)
{
	while (*a && *a == *b) a++, b++;
	return *a == *b;
}

int EnumFontFamiliesEx(void *hdc, const LOGFONTW *query, FONTENUMPROCW proc, intptr_t param, uint32_t flags)
{
	FcPattern *pattern; FcObjectSet *objects; FcFontSet *set;
	Family *families; int count = 0, i, result = 1;
	size_t c;
	if (!query || !proc || !FcInit()) return 0;
	pattern = FcPatternCreate();
	objects = FcObjectSetBuild(FC_FAMILY, FC_LANG, FC_SCALABLE, FC_FONTFORMAT, FC_SPACING, FC_PIXEL_SIZE, (char *)NULL);
	set = FcFontList(NULL, pattern, objects);
	FcObjectSetDestroy(objects); FcPatternDestroy(pattern);
	if (!set) return 0;
	families = calloc(set->nfont ? set->nfont : 1, sizeof *families);
	/* One entry per family name, as GDI lists one font per face; styles add their languages. */
	for (i = 0; i < set->nfont; i++) {
		FcPattern *p = set->fonts[i];
		FcChar8 *name, *format = NULL; FcLangSet *langs; FcBool scalable = FcTrue;
		int spacing = 0, j; double pixels = 16;
		Family *f = NULL;
		if (FcPatternGetString(p, FC_FAMILY, 0, &name) != FcResultMatch) continue;
		for (j = 0; j < count; j++) if (!strcmp(families[j].name, (char *)name)) { f = &families[j]; break; }
		if (!f) {
			f = &families[count++];
			f->name = strdup((char *)name);
			FcPatternGetBool(p, FC_SCALABLE, 0, &scalable);
			FcPatternGetString(p, FC_FONTFORMAT, 0, &format);
			FcPatternGetInteger(p, FC_SPACING, 0, &spacing);
			FcPatternGetDouble(p, FC_PIXEL_SIZE, 0, &pixels);
			/* TRUETYPE_FONTTYPE for TrueType and OpenType outlines, RASTER_FONTTYPE for bitmaps. */
			f->type = !scalable ? 1 : format && (!strcmp((char *)format, "TrueType") || !strcmp((char *)format, "CFF")) ? 4 : 0;
			f->fixed = spacing >= FC_MONO;
			f->pixels = scalable ? 16 : (int)pixels;
		}
		if (FcPatternGetLangSet(p, FC_LANG, 0, &langs) == FcResultMatch)
			for (c = 0; c < NCHARSETS; c++)
				if (FcLangSetHasLang(langs, (const FcChar8 *)charsets[c].lang) == FcLangEqual) f->sets |= 1u << c;
	}
	qsort(families, count, sizeof *families, compare_family);
	for (i = 0; i < count && result; i++) {
		Family *f = &families[i];
		ENUMLOGFONTEXW elf; NEWTEXTMETRICEXW tm;
		memset(&elf, 0, sizeof elf);
		to_utf16(elf.elfLogFont.lfFaceName, 32, f->name);
		if (query->lfFaceName[0] && !wide_equal(query->lfFaceName, elf.elfLogFont.lfFaceName)) continue;
		to_utf16(elf.elfFullName, 64, f->name);
		to_utf16(elf.elfStyle, 32, "Regular");
		elf.elfLogFont.lfHeight = f->pixels;
		elf.elfLogFont.lfWidth = f->pixels / 2;
		elf.elfLogFont.lfWeight = 400;
		elf.elfLogFont.lfOutPrecision = f->type == 4 ? 3 : 1;   /* OUT_STROKE_PRECIS / OUT_STRING_PRECIS */
		elf.elfLogFont.lfClipPrecision = 2;                      /* CLIP_STROKE_PRECIS */
		elf.elfLogFont.lfQuality = 1;                            /* DRAFT_QUALITY */
		elf.elfLogFont.lfPitchAndFamily = f->fixed ? 1 : 2;      /* FIXED_PITCH / VARIABLE_PITCH */
		memset(&tm, 0, sizeof tm);
		tm.tmHeight = f->pixels; tm.tmAscent = f->pixels * 4 / 5; tm.tmDescent = f->pixels - tm.tmAscent;
		tm.tmAveCharWidth = f->pixels / 2; tm.tmMaxCharWidth = f->pixels; tm.tmWeight = 400;
		tm.tmDigitizedAspectX = tm.tmDigitizedAspectY = 96;
		tm.tmFirstChar = 0x20; tm.tmLastChar = 0xFFFC; tm.tmDefaultChar = 0x1F; tm.tmBreakChar = 0x20;
		/* TMPF_FIXED_PITCH set means variable pitch; TMPF_VECTOR 2, TMPF_TRUETYPE 4. */
		tm.tmPitchAndFamily = (f->fixed ? 0 : 1) | (f->type != 1 ? 2 : 0) | (f->type == 4 ? 4 : 0);
		tm.ntmSizeEM = 2048; tm.ntmCellHeight = f->pixels; tm.ntmAvgWidth = f->pixels / 2;
		if (!f->sets) f->sets = 1u << 31; /* no language covered: a symbol font */
		for (c = 0; c < 32 && result; c++) {
			uint8_t charset; const char *script;
			if (!(f->sets & (1u << c))) continue;
			charset = c < NCHARSETS ? charsets[c].charset : 2;
			script = c < NCHARSETS ? charsets[c].script : "Symbol";
			if (query->lfCharSet != 1 && query->lfCharSet != charset) continue; /* 1: DEFAULT_CHARSET, every set */
			elf.elfLogFont.lfCharSet = tm.tmCharSet = charset;
			to_utf16(elf.elfScript, 32, script);
			result = proc(&elf, &tm, f->type, param);
		}
	}
	for (i = 0; i < count; i++) free(families[i].name);
	free(families);
	FcFontSetDestroy(set);
	return result;
}

/* ---- user32: messages and the caret ---- */

intptr_t SendMessage(void *hwnd, int msg, int wparam, int lparam)
{
	return 0; /* no window procedure to deliver to */
}

static struct { void *owner; int width, height, x, y, hidden; } caret;

int CreateCaret(void *hwnd, int bitmap, int width, int height)
{
	if (!hwnd) return 0;
	pthread_mutex_lock(&lock);
	caret.owner = hwnd; caret.width = width; caret.height = height;
	caret.x = caret.y = 0; caret.hidden = 1; /* a new caret starts hidden */
	pthread_mutex_unlock(&lock);
	return 1;
}

int SetCaretPos(int x, int y)
{
	int ok;
	pthread_mutex_lock(&lock);
	if ((ok = caret.owner != NULL)) { caret.x = x; caret.y = y; }
	pthread_mutex_unlock(&lock);
	return ok;
}

static int change_caret(void *hwnd, int step)
{
	int ok;
	pthread_mutex_lock(&lock);
	ok = caret.owner && (!hwnd || hwnd == caret.owner);
	if (ok && caret.hidden + step >= 0) caret.hidden += step;
	pthread_mutex_unlock(&lock);
	return ok;
}

int ShowCaret(void *hwnd) { return change_caret(hwnd, -1); }
int HideCaret(void *hwnd) { return change_caret(hwnd, 1); }

/* ---- imm32: input contexts per window ---- */

typedef struct Imc { struct Imc *next; void *hwnd, *context; } Imc;
static Imc *imcs;
static int default_context; /* the address stands for the default input context of every window */

static Imc *get_imc(void *hwnd)
{
	Imc *m;
	for (m = imcs; m; m = m->next) if (m->hwnd == hwnd) return m;
	m = malloc(sizeof *m);
	m->hwnd = hwnd; m->context = &default_context;
	m->next = imcs; imcs = m;
	return m;
}

void *ImmGetContext(void *hwnd)
{
	void *context;
	if (!hwnd) return NULL;
	pthread_mutex_lock(&lock);
	context = get_imc(hwnd)->context;
	pthread_mutex_unlock(&lock);
	return context;
}

void *ImmAssociateContext(void *hwnd, void *context)
{
	Imc *m; void *prev;
	if (!hwnd) return NULL;
	pthread_mutex_lock(&lock);
	m = get_imc(hwnd);
	prev = m->context; m->context = context;
	pthread_mutex_unlock(&lock);
	return prev;
}

int ImmReleaseContext(void *hwnd, void *context)
{
	return hwnd && context;
}
