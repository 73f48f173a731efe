/*
 * Stand-in for the text part of the native engine (CText), which is not part of this project:
 * a monospace layout without a font rasteriser. Each character is size/2 wide and size high.
 * Nothing is drawn.
 */
#include "engine.h"

typedef struct { float x, y, width, angle; unsigned red, green, blue, alpha, bold, newline; } Char;

typedef struct {
	Char *chars;
	unsigned length, red, green, blue, alpha;
	float x, y, angle, size, spacing, lineSpacing, maxWidth, totalWidth, totalHeight, scissor[4], time;
	int alignment, depth, visible, transparency, bold, overrideScissor, fixed, deleting, drawn, aspectChanged;
	int depthChanged, textureChanged, transparencyChanged;
	void *fontImage, *extendedFontImage;
} Text;

/* Moves the characters first to end - 1, one line width wide, to the alignment about X. */
static void end_line(Text *t, unsigned first, unsigned end, float width)
{
	for (unsigned i = first; i < end; i++)
		t->chars[i].x -= width * t->alignment / 2;
	if (width > t->totalWidth)
		t->totalWidth = width;
}

/* Lines break at '\n' and before a character that would pass MaxWidth. */
static void layout(Text *t)
{
	float width = t->size / 2, pen = 0;
	unsigned first = 0, line = 0;
	t->totalWidth = 0;
	for (unsigned i = 0; i < t->length; i++) {
		Char *c = &t->chars[i];
		if (!c->newline && t->maxWidth > 0 && i > first && pen + width > t->maxWidth) {
			end_line(t, first, i, pen - t->spacing);
			first = i;
			pen = 0;
			line++;
		}
		c->x = pen;
		c->y = line * (t->size + t->lineSpacing);
		c->width = c->newline ? 0 : width;
		if (c->newline) {
			end_line(t, first, i + 1, pen > 0 ? pen - t->spacing : 0);
			first = i + 1;
			pen = 0;
			line++;
		} else
			pen += width + t->spacing;
	}
	end_line(t, first, t->length, pen > 0 ? pen - t->spacing : 0);
	t->totalHeight = t->length ? (line + 1) * t->size + line * t->lineSpacing : 0;
}

API(Text *, CText, Create, (int length))
{
	Text *t = calloc(1, sizeof(Text));
	t->size = 12;
	t->visible = 1;
	t->red = t->green = t->blue = t->alpha = 255;
	return t;
}

API(void, CText, Release, (Text *t))
{
	if (t)
		t->deleting = 1;
}

API(unsigned, CText, GetCreated0, (Text *t)) { return 1; }

API(void, CText, ImageDeleting0, (Text *t, void *image))
{
	if (t->fontImage == image)
		t->fontImage = NULL;
	if (t->extendedFontImage == image)
		t->extendedFontImage = NULL;
}

API(void, CText, ChangedAspect0, (Text *t)) { t->aspectChanged = 1; }

/* The string is UTF-8: each character is one lead byte and its continuation bytes. */
API(void, CText, SetString0, (Text *t, const char *string))
{
	free(t->chars);
	t->length = 0;
	for (const char *p = string ? string : ""; *p; p++)
		t->length += (*p & 0xC0) != 0x80;
	t->chars = calloc(t->length + 1, sizeof(Char));
	unsigned i = 0;
	for (const char *p = string ? string : ""; *p; p++)
		if ((*p & 0xC0) != 0x80)
			t->chars[i++] = (Char){ 0, 0, 0, 0, t->red, t->green, t->blue, t->alpha, t->bold, *p == '\n' };
	layout(t);
}

API(void, CText, SetPosition0, (Text *t, float x, float y))
{
	t->x = x;
	t->y = y;
}

API(void, CText, ReAlignSprites0, (Text *t)) { layout(t); }

API(void, CText, ShiftPosition0, (Text *t, float dx, float dy))
{
	t->x += dx;
	t->y += dy;
}

API(void, CText, SetX0, (Text *t, float x)) { t->x = x; }
API(void, CText, SetY0, (Text *t, float y)) { t->y = y; }
API(void, CText, SetAngle0, (Text *t, float angle)) { t->angle = angle; }
API(void, CText, SetAngleRad0, (Text *t, float angle)) { t->angle = angle * 180 / PI; }

/* A setter that lays the text out again. */
#define LAYOUT_SETTER(name, type, field) API(void, CText, name, (Text *t, type value)) { t->field = value; layout(t); }

LAYOUT_SETTER(SetSize0, float, size)
LAYOUT_SETTER(SetSpacing0, float, spacing)
LAYOUT_SETTER(SetLineSpacing0, float, lineSpacing)
LAYOUT_SETTER(SetAlignment0, int, alignment)
LAYOUT_SETTER(SetMaxWidth0, float, maxWidth)

API(void, CText, SetDepth0, (Text *t, int depth))
{
	if (depth != t->depth)
		t->depthChanged = 1;
	t->depth = depth;
}

API(void, CText, SetVisible0, (Text *t, int visible)) { t->visible = visible; }

/* A whole-text colour channel reaches every character. */
#define COLOUR_SETTER(name, field) \
	API(void, CText, name, (Text *t, unsigned value)) \
	{ \
		t->field = value; \
		for (unsigned i = 0; i < t->length; i++) \
			t->chars[i].field = value; \
	}

COLOUR_SETTER(SetRed0, red)
COLOUR_SETTER(SetGreen0, green)
COLOUR_SETTER(SetBlue0, blue)
COLOUR_SETTER(SetAlpha0, alpha)

API(void, CText, SetColor0, (Text *t, unsigned red, unsigned green, unsigned blue, unsigned alpha))
{
	CText_SetRed0(t, red);
	CText_SetGreen0(t, green);
	CText_SetBlue0(t, blue);
	CText_SetAlpha0(t, alpha);
}

API(void, CText, SetTransparency0, (Text *t, int mode))
{
	if (mode != t->transparency)
		t->transparencyChanged = 1;
	t->transparency = mode;
}

API(void, CText, SetBold0, (Text *t, int bold)) { t->bold = bold; }
API(void, CText, SetOverrideScissor0, (Text *t, int mode)) { t->overrideScissor = mode; }

/* One field of character index, set and read; an index past the string is passed over. */
#define CHAR_FIELD(type, name, field) \
	API(void, CText, SetChar##name##0, (Text *t, unsigned index, type value)) \
	{ \
		if (index < t->length) \
			t->chars[index].field = value; \
	} \
	API(type, CText, GetChar##name##0, (Text *t, unsigned index)) { return index < t->length ? t->chars[index].field : 0; }

CHAR_FIELD(float, X, x)
CHAR_FIELD(float, Y, y)
CHAR_FIELD(float, Angle, angle)
CHAR_FIELD(unsigned, Red, red)
CHAR_FIELD(unsigned, Green, green)
CHAR_FIELD(unsigned, Blue, blue)
CHAR_FIELD(unsigned, Alpha, alpha)

API(void, CText, SetCharPosition0, (Text *t, unsigned index, float x, float y))
{
	CText_SetCharX0(t, index, x);
	CText_SetCharY0(t, index, y);
}

API(void, CText, SetCharAngleRad0, (Text *t, unsigned index, float angle)) { CText_SetCharAngle0(t, index, angle * 180 / PI); }
API(float, CText, GetCharAngleRad0, (Text *t, unsigned index)) { return CText_GetCharAngle0(t, index) * PI / 180; }
API(float, CText, GetCharWidth0, (Text *t, unsigned index)) { return index < t->length ? t->chars[index].width : 0; }

API(void, CText, SetCharColor0, (Text *t, unsigned index, unsigned red, unsigned green, unsigned blue, unsigned alpha))
{
	CText_SetCharRed0(t, index, red);
	CText_SetCharGreen0(t, index, green);
	CText_SetCharBlue0(t, index, blue);
	CText_SetCharAlpha0(t, index, alpha);
}

API(void, CText, SetCharBold0, (Text *t, unsigned index, unsigned bold))
{
	if (index < t->length)
		t->chars[index].bold = bold;
}

/* Inside the laid-out box, which the alignment places about X. */
API(int, CText, GetHitTest0, (Text *t, float x, float y))
{
	float left = t->x - t->totalWidth * t->alignment / 2;
	return x >= left && x <= left + t->totalWidth && y >= t->y && y <= t->y + t->totalHeight;
}

API(void, CText, FixToScreen0, (Text *t, int mode)) { t->fixed = mode; }

API(void, CText, SetFontImage0, (Text *t, void *image))
{
	if (image != t->fontImage)
		t->textureChanged = 1;
	t->fontImage = image;
}

API(void, CText, SetExtendedFontImage0, (Text *t, void *image))
{
	if (image != t->extendedFontImage)
		t->textureChanged = 1;
	t->extendedFontImage = image;
}

API(void, CText, Refresh0, (Text *t)) { layout(t); }
API(float, CText, GetX0, (Text *t)) { return t->x; }
API(float, CText, GetY0, (Text *t)) { return t->y; }
/* Text has no Z of its own to set: it follows the depth. */
API(float, CText, GetZ0, (Text *t)) { return t->depth; }
API(float, CText, GetAngle0, (Text *t)) { return t->angle; }
API(float, CText, GetAngleRad0, (Text *t)) { return t->angle * PI / 180; }
API(unsigned, CText, GetLength0, (Text *t)) { return t->length; }
API(unsigned, CText, GetRed0, (Text *t)) { return t->red; }
API(unsigned, CText, GetGreen0, (Text *t)) { return t->green; }
API(unsigned, CText, GetBlue0, (Text *t)) { return t->blue; }
API(unsigned, CText, GetAlpha0, (Text *t)) { return t->alpha; }
API(int, CText, GetTransparency0, (Text *t)) { return t->transparency; }
API(float, CText, GetTotalWidth0, (Text *t)) { return t->totalWidth; }
API(float, CText, GetTotalHeight0, (Text *t)) { return t->totalHeight; }
API(int, CText, GetVisible0, (Text *t)) { return t->visible; }
API(int, CText, GetDepth0, (Text *t)) { return t->depth; }
API(float, CText, GetSize0, (Text *t)) { return t->size; }
API(float, CText, GetSpacing0, (Text *t)) { return t->spacing; }
API(float, CText, GetLineSpacing0, (Text *t)) { return t->lineSpacing; }

API(int, CText, CheckDepthChanged0, (Text *t)) { return take_flag(&t->depthChanged); }

API(int, CText, GetDepthChanged0, (Text *t)) { return t->depthChanged; }
API(int, CText, GetTextureChanged0, (Text *t)) { return t->textureChanged; }
API(int, CText, GetTransparencyChanged0, (Text *t)) { return t->transparencyChanged; }
API(int, CText, IsManaged0, (Text *t)) { return 0; }

API(void, CText, SetScissor0, (Text *t, float x, float y, float x2, float y2))
{
	float box[4] = { x, y, x2, y2 };
	memcpy(t->scissor, box, sizeof box);
}

API(void, CText, Draw0, (Text *t)) { t->drawn++; }
API(void, CText, Update0, (Text *t, float time)) { t->time += time; }
