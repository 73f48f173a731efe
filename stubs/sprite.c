/*
 * Stand-in for the sprite part of the native engine (CSprite), which is not part of this project:
 * plain state, axis-aligned box tests, frame counting and one fixed physics step without a
 * physics engine. Nothing is drawn.
 */
#include "engine.h"
#include <math.h>

#define STEP (1.0f / 60)
#define STAGES 8
#define APPEND -2

enum { BOX, CIRCLE, POLYGON, CHAIN };

typedef struct { Image *image; int x, y, width, height; } Frame;
typedef struct { int type, count, loop; float x, y, radius, *points; } Shape;

typedef struct Sprite Sprite;
struct Sprite {
	unsigned id, created, deleting, red, green, blue, alpha, categories, collideMask;
	char *name;
	Image *image, *fontImage, *stages[STAGES];
	float fontScale, x, y, z, width, height, scaleX, scaleY, angle, offsetX, offsetY;
	int offsetSet, depth, transparency, visible, active, snap, fixed, flipH, flipV, manageImages;
	int depthChanged, textureChanged, transparencyChanged, drawn, imagesChecked;
	float uvBorder, uvOffset[2], uvScale[2], uv[8];
	int scissorOn;
	float scissor[4];
	void *userData, *bone;
	int *userInts, userIntCount, userFloatCount, userStringCount;
	float *userFloats;
	char **userStrings;
	Frame *frames;
	int frameCount, frame, firstFrame, lastFrame, playing, loop;
	float fps, frameTime;
	Shape *shapes, building;
	int shapeCount;
	int physics, physicsMode, canRotate, bullet, sensor, group, contactIndex;
	float friction, restitution, density, damping, angularDamping, mass, comX, comY;
	float velocityX, velocityY, angularVelocity, forceX, forceY, torque;
	float distance[4], collisionX, collisionY, contactX, contactY;
	Sprite *contact;
};

static List sprites;    /* the live sprites, in order of creation */
static unsigned lastSpriteID;

/* Makes array hold index + 1 items of size bytes, the new ones zero. */
static void *grow(void *array, int *count, int index, size_t size)
{
	if (index < *count)
		return array;
	array = realloc(array, (index + 1) * size);
	memset((char *)array + *count * size, 0, (index + 1 - *count) * size);
	*count = index + 1;
	return array;
}

static void reset_uv(Sprite *s)
{
	static const float corners[8] = { 0, 0, 0, 1, 1, 0, 1, 1 };
	memcpy(s->uv, corners, sizeof corners);
	s->uvOffset[0] = s->uvOffset[1] = 0;
	s->uvScale[0] = s->uvScale[1] = 1;
}

static Sprite *sprite_register(Sprite *s)
{
	pthread_mutex_lock(&engine_lock);
	s->id = ++lastSpriteID;
	list_add(&sprites, s);
	pthread_mutex_unlock(&engine_lock);
	return s;
}

static void set_image(Sprite *s, Image *image)
{
	if (image != s->image)
		s->textureChanged = 1;
	s->image = image;
	if (image && !s->width && !s->height) {
		s->width = image->width;
		s->height = image->height;
	}
}

static float width_of(Sprite *s) { return s->width * s->scaleX; }
static float height_of(Sprite *s) { return s->height * s->scaleY; }
static float offset_x(Sprite *s) { return s->offsetSet ? s->offsetX : width_of(s) / 2; }
static float offset_y(Sprite *s) { return s->offsetSet ? s->offsetY : height_of(s) / 2; }

/* Where the boxes x, y, w, h meet, with the middle of the overlap in midX, midY. */
static int boxes_meet(float ax, float ay, float aw, float ah, float bx, float by, float bw, float bh, float *midX, float *midY)
{
	float x1 = fmaxf(ax, bx), x2 = fminf(ax + aw, bx + bw), y1 = fmaxf(ay, by), y2 = fminf(ay + ah, by + bh);
	*midX = (x1 + x2) / 2;
	*midY = (y1 + y2) / 2;
	return x1 <= x2 && y1 <= y2;
}

static int sprites_meet(Sprite *a, Sprite *b, float *midX, float *midY)
{
	return boxes_meet(a->x, a->y, width_of(a), height_of(a), b->x, b->y, width_of(b), height_of(b), midX, midY);
}

/* The nearest points of the spans a0..a1 and b0..b1: the middle of their overlap where they meet. */
static void nearest(float a0, float a1, float b0, float b1, float *pointA, float *pointB)
{
	if (a1 < b0) {
		*pointA = a1;
		*pointB = b0;
	} else if (b1 < a0) {
		*pointA = a0;
		*pointB = b1;
	} else
		*pointA = *pointB = (fmaxf(a0, b0) + fminf(a1, b1)) / 2;
}

/* Axis 0 (x) or 1 (y) of a point relative to the offset point, turned by the angle, in the world. */
static float to_world(Sprite *s, float x, float y, int axis)
{
	float c = cosf(s->angle * PI / 180), n = sinf(s->angle * PI / 180);
	return axis ? s->y + offset_y(s) + x * n + y * c : s->x + offset_x(s) + x * c - y * n;
}

/* And back: axis 0 or 1 of a world point relative to the offset point, turned back by the angle. */
static float from_world(Sprite *s, float x, float y, int axis)
{
	float c = cosf(s->angle * PI / 180), n = sinf(s->angle * PI / 180);
	float dx = x - s->x - offset_x(s), dy = y - s->y - offset_y(s);
	return axis ? dy * c - dx * n : dx * c + dy * n;
}

static void add_frame(Sprite *s, Image *image, int x, int y, int width, int height)
{
	s->frames = grow(s->frames, &s->frameCount, s->frameCount, sizeof(Frame));
	s->frames[s->frameCount - 1] = (Frame){ image, x, y, width, height };
	if (!s->frame)
		s->frame = 1;
}

static void add_frames(Sprite *s, Image *image, int width, int height, int count)
{
	if (!image || width <= 0 || height <= 0 || image->width < width)
		return;
	int columns = image->width / width, total = columns * (image->height / height);
	for (int i = 0; i < count && i < total; i++)
		add_frame(s, image, i % columns * width, i / columns * height, width, height);
}

static void advance(Sprite *s, float time)
{
	if (!s->playing)
		return;
	s->frameTime += time * s->fps;
	while (s->playing && s->frameTime >= 1) {
		s->frameTime -= 1;
		if (s->frame < s->lastFrame)
			s->frame++;
		else if (s->loop)
			s->frame = s->firstFrame;
		else
			s->playing = 0;
	}
}

/* shapeID -1 replaces every shape, APPEND adds one, any other replaces that one or adds it. */
static void put_shape(Sprite *s, Shape shape, int shapeID)
{
	if (shapeID == -1) {
		for (int i = 0; i < s->shapeCount; i++)
			free(s->shapes[i].points);
		s->shapeCount = 0;
	}
	if (shapeID >= 0 && shapeID < s->shapeCount) {
		free(s->shapes[shapeID].points);
		s->shapes[shapeID] = shape;
		return;
	}
	s->shapes = grow(s->shapes, &s->shapeCount, s->shapeCount, sizeof(Shape));
	s->shapes[s->shapeCount - 1] = shape;
}

static void put_box(Sprite *s, float x, float y, float x2, float y2, float angle, int shapeID)
{
	Shape box = { BOX, 4, 0, 0, 0, 0, malloc(8 * sizeof(float)) };
	float corners[8] = { x, y, x2, y, x2, y2, x, y2 }, cx = (x + x2) / 2, cy = (y + y2) / 2;
	float c = cosf(angle * PI / 180), n = sinf(angle * PI / 180);
	for (int i = 0; i < 4; i++) {
		box.points[i * 2] = cx + (corners[i * 2] - cx) * c - (corners[i * 2 + 1] - cy) * n;
		box.points[i * 2 + 1] = cy + (corners[i * 2] - cx) * n + (corners[i * 2 + 1] - cy) * c;
	}
	put_shape(s, box, shapeID);
}

static void put_points(Sprite *s, int type, unsigned count, const float *points, int loop, int shapeID)
{
	Shape shape = { type, count, loop, 0, 0, 0, copy_of(points, count * 2 * sizeof(float)) };
	put_shape(s, shape, shapeID);
}

/* Point index of a polygon or chain of count points; the shape is put when the last one comes. */
static void build_point(Sprite *s, int type, unsigned count, unsigned index, int loop, float x, float y, int shapeID)
{
	Shape *b = &s->building;
	if (index >= count)
		return;
	if (!b->points || b->type != type || b->count != (int)count) {
		free(b->points);
		*b = (Shape){ type, count, loop, 0, 0, 0, calloc(count * 2, sizeof(float)) };
	}
	b->points[index * 2] = x;
	b->points[index * 2 + 1] = y;
	b->loop = loop;
	if (index == count - 1) {
		put_shape(s, *b, shapeID);
		b->points = NULL;
	}
}

static Shape *shape_at(Sprite *s, int shapeID)
{
	return shapeID >= 0 && shapeID < s->shapeCount ? &s->shapes[shapeID] : NULL;
}

static float vertex(Sprite *s, int shapeID, int index, int axis)
{
	Shape *shape = shape_at(s, shapeID);
	return shape && shape->type != CIRCLE && index >= 0 && index < shape->count ? shape->points[index * 2 + axis] : 0;
}

static int next_contact(Sprite *s)
{
	int found = 0;
	pthread_mutex_lock(&engine_lock);
	while (!found && s->contactIndex < sprites.count) {
		Sprite *other = sprites.items[s->contactIndex++];
		found = other != s && other->physics && sprites_meet(s, other, &s->contactX, &s->contactY);
		if (found)
			s->contact = other;
	}
	pthread_mutex_unlock(&engine_lock);
	return found;
}

API(Sprite *, CSprite, CreateSprite0, (void))
{
	Sprite *s = calloc(1, sizeof(Sprite));
	s->created = s->visible = s->active = s->canRotate = 1;
	s->red = s->green = s->blue = s->alpha = 255;
	s->scaleX = s->scaleY = s->mass = 1;
	s->categories = 1;
	s->collideMask = 0xFFFFFFFF;
	reset_uv(s);
	return sprite_register(s);
}

API(Sprite *, CSprite, CreateSprite1, (Sprite *other))
{
	Sprite *s = copy_of(other, sizeof(Sprite));
	s->name = other->name ? strdup(other->name) : NULL;
	s->userInts = copy_of(other->userInts, other->userIntCount * sizeof(int));
	s->userFloats = copy_of(other->userFloats, other->userFloatCount * sizeof(float));
	s->userStrings = copy_of(other->userStrings, other->userStringCount * sizeof(char *));
	for (int i = 0; i < s->userStringCount; i++)
		s->userStrings[i] = s->userStrings[i] ? strdup(s->userStrings[i]) : NULL;
	s->frames = copy_of(other->frames, other->frameCount * sizeof(Frame));
	s->shapes = copy_of(other->shapes, other->shapeCount * sizeof(Shape));
	for (int i = 0; i < s->shapeCount; i++)
		s->shapes[i].points = copy_of(s->shapes[i].points, s->shapes[i].count * 2 * sizeof(float));
	s->building.points = NULL;
	s->contact = NULL;
	s->deleting = 0;
	return sprite_register(s);
}

API(Sprite *, CSprite, CreateSprite2, (const char *file))
{
	Sprite *s = CSprite_CreateSprite0();
	Image *image = image_new();
	image_load_file(image, file, 0);
	set_image(s, image);
	return s;
}

API(Sprite *, CSprite, CreateSprite3, (Image *image))
{
	Sprite *s = CSprite_CreateSprite0();
	set_image(s, image);
	return s;
}

API(void, CSprite, ReleaseSprite, (Sprite *s))
{
	if (!s)
		return;
	pthread_mutex_lock(&engine_lock);
	list_remove(&sprites, s);
	s->deleting = 1;
	pthread_mutex_unlock(&engine_lock);
}

API(const char *, CSprite, GetName, (Sprite *s)) { return s->name; }
API(unsigned, CSprite, GetCreated, (Sprite *s)) { return s->created; }
API(unsigned, CSprite, GetID, (Sprite *s)) { return s->id; }
API(float, CSprite, GetX, (Sprite *s)) { return s->x; }
API(float, CSprite, GetY, (Sprite *s)) { return s->y; }
API(float, CSprite, GetZ, (Sprite *s)) { return s->z; }
API(float, CSprite, GetXByOffset, (Sprite *s)) { return s->x + offset_x(s); }
API(float, CSprite, GetYByOffset, (Sprite *s)) { return s->y + offset_y(s); }
API(float, CSprite, GetOffsetX, (Sprite *s)) { return offset_x(s); }
API(float, CSprite, GetOffsetY, (Sprite *s)) { return offset_y(s); }
API(float, CSprite, GetAngle, (Sprite *s)) { return s->angle; }
API(float, CSprite, GetAngleRad, (Sprite *s)) { return s->angle * PI / 180; }
API(float, CSprite, GetWidth, (Sprite *s)) { return width_of(s); }
API(float, CSprite, GetHeight, (Sprite *s)) { return height_of(s); }
API(float, CSprite, GetScaleX, (Sprite *s)) { return s->scaleX; }
API(float, CSprite, GetScaleY, (Sprite *s)) { return s->scaleY; }
API(int, CSprite, GetDepth, (Sprite *s)) { return s->depth; }
API(int, CSprite, GetFrameCount, (Sprite *s)) { return s->frameCount; }
API(int, CSprite, GetCurrentFrame, (Sprite *s)) { return s->frame; }
API(int, CSprite, GetTransparencyMode, (Sprite *s)) { return s->transparency; }
API(Image *, CSprite, GetImagePtr, (Sprite *s)) { return s->image; }
API(int, CSprite, GetDepthChanged, (Sprite *s)) { return s->depthChanged; }
API(int, CSprite, GetTextureChanged, (Sprite *s)) { return s->textureChanged; }
API(int, CSprite, GetTransparencyChanged, (Sprite *s)) { return s->transparencyChanged; }

API(int, CSprite, CheckDepthChanged, (Sprite *s)) { return take_flag(&s->depthChanged); }
API(int, CSprite, CheckTextureChanged, (Sprite *s)) { return take_flag(&s->textureChanged); }

API(int, CSprite, GetVisible, (Sprite *s)) { return s->visible; }
API(int, CSprite, GetActive, (Sprite *s)) { return s->active; }

API(int, CSprite, GetInScreen, (Sprite *s))
{
	float midX, midY;
	return boxes_meet(s->x, s->y, width_of(s), height_of(s), 0, 0, 1024, 768, &midX, &midY);
}

API(int, CSprite, GetHitTest, (Sprite *s, float x, float y))
{
	return x >= s->x && y >= s->y && x <= s->x + width_of(s) && y <= s->y + height_of(s);
}

/* Sprites of one positive group do and of one negative group don't; else the bits decide. */
API(int, CSprite, GetShouldCollide, (Sprite *s, Sprite *other))
{
	if (s->group && s->group == other->group)
		return s->group > 0;
	return (s->categories & other->collideMask) && (other->categories & s->collideMask);
}

API(unsigned, CSprite, GetColorRed, (Sprite *s)) { return s->red; }
API(unsigned, CSprite, GetColorGreen, (Sprite *s)) { return s->green; }
API(unsigned, CSprite, GetColorBlue, (Sprite *s)) { return s->blue; }
API(unsigned, CSprite, GetColorAlpha, (Sprite *s)) { return s->alpha; }
API(int, CSprite, GetScrollMode, (Sprite *s)) { return !s->fixed; }
API(int, CSprite, GetPlaying, (Sprite *s)) { return s->playing; }
API(int, CSprite, GetScissorOn, (Sprite *s)) { return s->scissorOn; }

API(void, CSprite, GetClipValues, (Sprite *s, int *x, int *y, int *width, int *height))
{
	*x = (int)floorf(s->scissor[0]);
	*y = (int)floorf(s->scissor[1]);
	*width = (int)ceilf(s->scissor[2]) - *x;
	*height = (int)ceilf(s->scissor[3]) - *y;
}

API(int, CSprite, GetGroup, (Sprite *s)) { return s->group; }

API(int, CSprite, HasAdditionalImages, (Sprite *s))
{
	int count = 0;
	for (int stage = 0; stage < STAGES; stage++)
		count += s->stages[stage] != NULL;
	return count;
}

API(float, CSprite, GetXFromPixel, (Sprite *s, int x)) { return s->image && s->image->width ? x * width_of(s) / s->image->width : 0; }
API(float, CSprite, GetYFromPixel, (Sprite *s, int y)) { return s->image && s->image->height ? y * height_of(s) / s->image->height : 0; }
API(int, CSprite, GetPixelFromX, (Sprite *s, float x)) { return s->image && width_of(s) ? (int)(x * s->image->width / width_of(s)) : 0; }
API(int, CSprite, GetPixelFromY, (Sprite *s, float y)) { return s->image && height_of(s) ? (int)(y * s->image->height / height_of(s)) : 0; }

API(float, CSprite, GetWorldXFromPoint, (Sprite *s, float x, float y)) { return to_world(s, x, y, 0); }
API(float, CSprite, GetWorldYFromPoint, (Sprite *s, float x, float y)) { return to_world(s, x, y, 1); }
API(float, CSprite, GetXFromWorld, (Sprite *s, float x, float y)) { return from_world(s, x, y, 0); }
API(float, CSprite, GetYFromWorld, (Sprite *s, float x, float y)) { return from_world(s, x, y, 1); }

API(void, CSprite, SetBone, (Sprite *s, void *bone)) { s->bone = bone; }

API(void, CSprite, SetName, (Sprite *s, const char *name))
{
	free(s->name);
	s->name = name ? strdup(name) : NULL;
}

API(void, CSprite, SetID, (Sprite *s, unsigned id)) { s->id = id; }
API(void, CSprite, SetVisible, (Sprite *s, int visible)) { s->visible = visible; }
API(void, CSprite, SetActive, (Sprite *s, int active)) { s->active = active; }

API(void, CSprite, SetColor, (Sprite *s, unsigned red, unsigned green, unsigned blue, unsigned alpha))
{
	s->red = red;
	s->green = green;
	s->blue = blue;
	s->alpha = alpha;
}

API(void, CSprite, SetRed, (Sprite *s, unsigned red)) { s->red = red; }
API(void, CSprite, SetGreen, (Sprite *s, unsigned green)) { s->green = green; }
API(void, CSprite, SetBlue, (Sprite *s, unsigned blue)) { s->blue = blue; }
API(void, CSprite, SetAlpha, (Sprite *s, unsigned alpha)) { s->alpha = alpha; }

API(void, CSprite, SetFlip, (Sprite *s, int horizontal, int vertical))
{
	s->flipH = horizontal;
	s->flipV = vertical;
}

API(void, CSprite, SetSnap, (Sprite *s, int snap)) { s->snap = snap; }

API(void, CSprite, SetPosition, (Sprite *s, float x, float y))
{
	s->x = x;
	s->y = y;
}

API(void, CSprite, SetPositionByOffset, (Sprite *s, float x, float y))
{
	s->x = x - offset_x(s);
	s->y = y - offset_y(s);
}

API(void, CSprite, SetX, (Sprite *s, float x)) { s->x = x; }
API(void, CSprite, SetY, (Sprite *s, float y)) { s->y = y; }
API(void, CSprite, SetZ, (Sprite *s, float z)) { s->z = z; }
API(void, CSprite, SetAngle, (Sprite *s, float angle)) { s->angle = angle; }
API(void, CSprite, SetAngleRad, (Sprite *s, float angle)) { s->angle = angle * 180 / PI; }

API(void, CSprite, SetDepth, (Sprite *s, int depth))
{
	if (depth != s->depth)
		s->depthChanged = 1;
	s->depth = depth;
}

/* -1 for one side keeps the image's aspect ratio; -1 for both takes the image's size. */
API(void, CSprite, SetSize, (Sprite *s, float width, float height, int updateShape))
{
	float aspect = s->image && s->image->height ? (float)s->image->width / s->image->height : 1;
	if (width == -1 && height == -1) {
		width = s->image ? s->image->width : 0;
		height = s->image ? s->image->height : 0;
	} else if (width == -1)
		width = height * aspect;
	else if (height == -1)
		height = width / aspect;
	s->width = width;
	s->height = height;
}

API(void, CSprite, SetScale, (Sprite *s, float x, float y))
{
	s->scaleX = x;
	s->scaleY = y;
}

/* Scales about the offset point, which stays where it is in the world. */
API(void, CSprite, SetScaleByOffset, (Sprite *s, float x, float y))
{
	float pointX = s->x + offset_x(s), pointY = s->y + offset_y(s);
	if (s->offsetSet && s->scaleX && s->scaleY) {
		s->offsetX *= x / s->scaleX;
		s->offsetY *= y / s->scaleY;
	}
	CSprite_SetScale(s, x, y);
	s->x = pointX - offset_x(s);
	s->y = pointY - offset_y(s);
}

API(void, CSprite, SetImage0, (Sprite *s, const char *file, int updateShape))
{
	Image *image = image_new();
	image_load_file(image, file, 0);
	set_image(s, image);
}

API(void, CSprite, SetImage1, (Sprite *s, Image *image, int updateShape)) { set_image(s, image); }
API(void, CSprite, SwitchImage, (Sprite *s, Image *image, int updateShape)) { set_image(s, image); }

API(void, CSprite, SetAdditionalImage, (Sprite *s, Image *image, int stage))
{
	if (stage >= 0 && stage < STAGES)
		s->stages[stage] = image;
}

API(void, CSprite, SetTransparency, (Sprite *s, int mode))
{
	if (mode != s->transparency)
		s->transparencyChanged = 1;
	s->transparency = mode;
}

API(void, CSprite, SetOffset, (Sprite *s, float x, float y))
{
	s->offsetX = x;
	s->offsetY = y;
	s->offsetSet = 1;
}

API(void, CSprite, SetUVBorder, (Sprite *s, float border)) { s->uvBorder = border; }

API(void, CSprite, SetUVOffset, (Sprite *s, float u, float v))
{
	s->uvOffset[0] = u;
	s->uvOffset[1] = v;
}

API(void, CSprite, SetUVScale, (Sprite *s, float u, float v))
{
	s->uvScale[0] = u;
	s->uvScale[1] = v;
}

API(void, CSprite, FixToScreen, (Sprite *s, int mode)) { s->fixed = mode; }

API(void, CSprite, SetScissor, (Sprite *s, float x, float y, float x2, float y2))
{
	float box[4] = { x, y, x2, y2 };
	memcpy(s->scissor, box, sizeof box);
	s->scissorOn = x || y || x2 || y2;
}

API(void, CSprite, SetUV, (Sprite *s, float u1, float v1, float u2, float v2, float u3, float v3, float u4, float v4))
{
	float corners[8] = { u1, v1, u2, v2, u3, v3, u4, v4 };
	memcpy(s->uv, corners, sizeof corners);
}

API(void, CSprite, ResetUV, (Sprite *s)) { reset_uv(s); }
API(void, CSprite, SetManageImages, (Sprite *s, int mode)) { s->manageImages = mode; }
API(void, CSprite, SetUserData, (Sprite *s, void *data)) { s->userData = data; }
API(void *, CSprite, GetUserData, (Sprite *s)) { return s->userData; }

API(void, CSprite, SetUserInt, (Sprite *s, int index, int value))
{
	if (index < 0)
		return;
	s->userInts = grow(s->userInts, &s->userIntCount, index, sizeof(int));
	s->userInts[index] = value;
}

API(void, CSprite, SetUserFloat, (Sprite *s, int index, float value))
{
	if (index < 0)
		return;
	s->userFloats = grow(s->userFloats, &s->userFloatCount, index, sizeof(float));
	s->userFloats[index] = value;
}

API(void, CSprite, SetUserString, (Sprite *s, int index, const char *value))
{
	if (index < 0)
		return;
	s->userStrings = grow(s->userStrings, &s->userStringCount, index, sizeof(char *));
	free(s->userStrings[index]);
	s->userStrings[index] = value ? strdup(value) : NULL;
}

API(int, CSprite, GetUserInt, (Sprite *s, int index)) { return index >= 0 && index < s->userIntCount ? s->userInts[index] : 0; }
API(float, CSprite, GetUserFloat, (Sprite *s, int index)) { return index >= 0 && index < s->userFloatCount ? s->userFloats[index] : 0; }
API(const char *, CSprite, GetUserString, (Sprite *s, int index)) { return index >= 0 && index < s->userStringCount ? s->userStrings[index] : NULL; }

API(void, CSprite, SetFontImage, (Sprite *s, Image *image, float scale))
{
	s->fontImage = image;
	s->fontScale = scale;
}

API(Image *, CSprite, GetFontImage, (Sprite *s)) { return s->fontImage; }

API(void, CSprite, ClearAnimationFrames, (Sprite *s))
{
	free(s->frames);
	s->frames = NULL;
	s->frameCount = s->frame = s->playing = 0;
}

API(void, CSprite, SetAnimation, (Sprite *s, int width, int height, int count))
{
	CSprite_ClearAnimationFrames(s);
	add_frames(s, s->image, width, height, count);
}

API(void, CSprite, AppendAnimation, (Sprite *s, Image *image, int width, int height, int count)) { add_frames(s, image, width, height, count); }
API(void, CSprite, AddAnimationFrame, (Sprite *s, Image *image)) { add_frame(s, image, 0, 0, image->width, image->height); }

API(void, CSprite, ExpandAnimationArray, (Sprite *s, int total))
{
	if (total < 0)
		return;
	s->frames = grow(s->frames, &s->frameCount, total - 1, sizeof(Frame));
	s->frameCount = total;
	if (s->frame > total)
		s->frame = total;
}

API(void, CSprite, SetFrame, (Sprite *s, int frame))
{
	if (s->frameCount)
		s->frame = frame < 1 ? 1 : frame > s->frameCount ? s->frameCount : frame;
}

API(void, CSprite, SetSpeed, (Sprite *s, float fps)) { s->fps = fps; }

/* start and end of -1 mean the first and the last frame. */
API(void, CSprite, Play, (Sprite *s, float fps, int loop, int start, int end))
{
	if (!s->frameCount)
		return;
	s->firstFrame = start < 1 ? 1 : start > s->frameCount ? s->frameCount : start;
	s->lastFrame = end < 1 || end > s->frameCount ? s->frameCount : end;
	s->fps = fps;
	s->loop = loop;
	s->frame = s->firstFrame;
	s->frameTime = 0;
	s->playing = 1;
}

API(void, CSprite, Stop, (Sprite *s)) { s->playing = 0; }
API(void, CSprite, Resume, (Sprite *s)) { s->playing = s->frameCount > 0; }
API(void, CSprite, CheckImages, (Sprite *s)) { s->imagesChecked++; }
API(void, CSprite, Draw, (Sprite *s)) { s->drawn++; }
API(void, CSprite, Update, (Sprite *s, float time)) { advance(s, time); }
API(void, CSprite, UpdateAnimation, (Sprite *s, float time)) { advance(s, time); }

API(int, CSprite, InBox, (Sprite *s, float x1, float y1, float x2, float y2))
{
	float midX, midY;
	return boxes_meet(s->x, s->y, width_of(s), height_of(s), fminf(x1, x2), fminf(y1, y2), fabsf(x2 - x1), fabsf(y2 - y1), &midX, &midY);
}

API(int, CSprite, InCircle, (Sprite *s, float x, float y, float radius))
{
	float dx = x - fmaxf(s->x, fminf(x, s->x + width_of(s))), dy = y - fmaxf(s->y, fminf(y, s->y + height_of(s)));
	return dx * dx + dy * dy <= radius * radius;
}

API(int, CSprite, GetCollision, (Sprite *s, Sprite *other))
{
	float midX, midY;
	return sprites_meet(s, other, &midX, &midY);
}

API(float, CSprite, GetDistance, (Sprite *s, Sprite *other))
{
	float *d = s->distance;
	nearest(s->x, s->x + width_of(s), other->x, other->x + width_of(other), &d[0], &d[2]);
	nearest(s->y, s->y + height_of(s), other->y, other->y + height_of(other), &d[1], &d[3]);
	return hypotf(d[2] - d[0], d[3] - d[1]);
}

API(float, CSprite, GetDistancePoint1X, (Sprite *s)) { return s->distance[0]; }
API(float, CSprite, GetDistancePoint1Y, (Sprite *s)) { return s->distance[1]; }
API(float, CSprite, GetDistancePoint2X, (Sprite *s)) { return s->distance[2]; }
API(float, CSprite, GetDistancePoint2Y, (Sprite *s)) { return s->distance[3]; }

API(int, CSprite, GetPhysicsCollision, (Sprite *s, Sprite *other))
{
	return s->physics && other->physics && sprites_meet(s, other, &s->collisionX, &s->collisionY);
}

API(float, CSprite, GetPhysicsCollisionX, (Sprite *s)) { return CSprite_GetXFromWorld(s, s->collisionX, s->collisionY); }
API(float, CSprite, GetPhysicsCollisionY, (Sprite *s)) { return CSprite_GetYFromWorld(s, s->collisionX, s->collisionY); }
API(float, CSprite, GetPhysicsCollisionWorldX, (Sprite *s)) { return s->collisionX; }
API(float, CSprite, GetPhysicsCollisionWorldY, (Sprite *s)) { return s->collisionY; }
API(float, CSprite, GetPhysicsMass, (Sprite *s)) { return s->mass; }

API(void, CSprite, SetShapeBox, (Sprite *s, float x, float y, float x2, float y2, float angle, int shapeID)) { put_box(s, x, y, x2, y2, angle, shapeID); }
API(void, CSprite, AddShapeBox, (Sprite *s, float x, float y, float x2, float y2, float angle)) { put_box(s, x, y, x2, y2, angle, APPEND); }

API(void, CSprite, SetShapeCircle, (Sprite *s, float x, float y, float radius, int shapeID))
{
	put_shape(s, (Shape){ CIRCLE, 0, 0, x, y, radius, NULL }, shapeID);
}

API(void, CSprite, AddShapeCircle, (Sprite *s, float x, float y, float radius)) { CSprite_SetShapeCircle(s, x, y, radius, APPEND); }

API(void, CSprite, SetShapePolygon0, (Sprite *s, unsigned count, const float *points, int shapeID)) { put_points(s, POLYGON, count, points, 0, shapeID); }
API(void, CSprite, SetShapePolygon1, (Sprite *s, unsigned count, unsigned index, float x, float y, int shapeID)) { build_point(s, POLYGON, count, index, 0, x, y, shapeID); }
API(void, CSprite, SetShapeChain0, (Sprite *s, unsigned count, const float *points, int loop, int shapeID)) { put_points(s, CHAIN, count, points, loop, shapeID); }
API(void, CSprite, SetShapeChain1, (Sprite *s, unsigned count, unsigned index, int loop, float x, float y, int shapeID)) { build_point(s, CHAIN, count, index, loop, x, y, shapeID); }
API(void, CSprite, AddShapePolygon0, (Sprite *s, unsigned count, const float *points)) { put_points(s, POLYGON, count, points, 0, APPEND); }
API(void, CSprite, AddShapePolygon1, (Sprite *s, unsigned count, unsigned index, float x, float y)) { build_point(s, POLYGON, count, index, 0, x, y, APPEND); }
API(void, CSprite, AddShapeChain0, (Sprite *s, unsigned count, const float *points, int loop)) { put_points(s, CHAIN, count, points, loop, APPEND); }
API(void, CSprite, AddShapeChain1, (Sprite *s, unsigned count, unsigned index, int loop, float x, float y)) { build_point(s, CHAIN, count, index, loop, x, y, APPEND); }

API(void, CSprite, ClearAdditionalShapes, (Sprite *s))
{
	while (s->shapeCount > 1)
		free(s->shapes[--s->shapeCount].points);
}

API(int, CSprite, GetNumShapes, (Sprite *s)) { return s->shapeCount; }

API(int, CSprite, GetShapeNumVertices, (Sprite *s, int shapeID))
{
	Shape *shape = shape_at(s, shapeID);
	return shape ? shape->count : 0;
}

API(float, CSprite, GetShapeVertexX, (Sprite *s, int shapeID, int index)) { return vertex(s, shapeID, index, 0); }
API(float, CSprite, GetShapeVertexY, (Sprite *s, int shapeID, int index)) { return vertex(s, shapeID, index, 1); }

API(void, CSprite, SetPhysicsCOM, (Sprite *s, float x, float y))
{
	s->comX = x;
	s->comY = y;
}

API(void, CSprite, CalculatePhysicsCOM, (Sprite *s)) { CSprite_SetPhysicsCOM(s, width_of(s) / 2, height_of(s) / 2); }
API(float, CSprite, GetPhysicsCOMX, (Sprite *s)) { return s->comX; }
API(float, CSprite, GetPhysicsCOMY, (Sprite *s)) { return s->comY; }

API(void, CSprite, SetGroup, (Sprite *s, int group, int shapeID)) { s->group = group; }
API(void, CSprite, SetCategoryBits, (Sprite *s, unsigned categories, int shapeID)) { s->categories = categories; }
API(void, CSprite, SetCollideBits, (Sprite *s, unsigned mask, int shapeID)) { s->collideMask = mask; }

/* category counts from 1, for bit 0. */
API(void, CSprite, SetCategoryBit, (Sprite *s, unsigned category, int flag, int shapeID))
{
	unsigned bit = 1u << (category - 1);
	s->categories = flag ? s->categories | bit : s->categories & ~bit;
}

API(void, CSprite, SetCollideBit, (Sprite *s, unsigned category, int flag, int shapeID))
{
	unsigned bit = 1u << (category - 1);
	s->collideMask = flag ? s->collideMask | bit : s->collideMask & ~bit;
}

API(void, CSprite, PrepareToClearPhysicsContacts, (Sprite *s))
{
	s->contact = NULL;
	s->contactIndex = 0;
}

/* mode: 0 static, 1 dynamic, 2 kinematic. */
API(void, CSprite, SetPhysicsOn, (Sprite *s, int mode))
{
	s->physics = 1;
	s->physicsMode = mode;
}

API(void, CSprite, SetPhysicsOff, (Sprite *s)) { s->physics = 0; }
API(void, CSprite, SetPhysicsDelete, (Sprite *s)) { s->physics = 0; }
API(void, CSprite, SetPhysicsFriction, (Sprite *s, float friction, int shapeID)) { s->friction = friction; }
API(void, CSprite, SetPhysicsRestitution, (Sprite *s, float restitution, int shapeID)) { s->restitution = restitution; }
API(void, CSprite, SetPhysicsDensity, (Sprite *s, float density, int shapeID)) { s->density = density; }
API(void, CSprite, SetPhysicsCanRotate, (Sprite *s, int rotate)) { s->canRotate = rotate; }

API(void, CSprite, SetPhysicsVelocity, (Sprite *s, float x, float y))
{
	s->velocityX = x;
	s->velocityY = y;
}

API(void, CSprite, SetPhysicsAngularVelocity, (Sprite *s, float velocity)) { s->angularVelocity = velocity; }
API(void, CSprite, SetPhysicsDamping, (Sprite *s, float damping)) { s->damping = damping; }
API(void, CSprite, SetPhysicsAngularDamping, (Sprite *s, float damping)) { s->angularDamping = damping; }
API(void, CSprite, SetPhysicsIsBullet, (Sprite *s, int bullet)) { s->bullet = bullet; }
API(void, CSprite, SetPhysicsMass, (Sprite *s, float mass)) { s->mass = mass; }
API(void, CSprite, SetPhysicsIsSensor, (Sprite *s, int sensor, int shapeID)) { s->sensor = sensor; }
API(float, CSprite, GetPhysicsVelocityX, (Sprite *s)) { return s->velocityX; }
API(float, CSprite, GetPhysicsVelocityY, (Sprite *s)) { return s->velocityY; }
API(float, CSprite, GetPhysicsAngularVelocity, (Sprite *s)) { return s->angularVelocity; }

API(void, CSprite, SetPhysicsForce, (Sprite *s, float x, float y, float forceX, float forceY))
{
	s->forceX += forceX;
	s->forceY += forceY;
}

API(void, CSprite, SetPhysicsTorque, (Sprite *s, float torque)) { s->torque += torque; }

API(void, CSprite, SetPhysicsLinearImpulse, (Sprite *s, float x, float y, float impulseX, float impulseY))
{
	s->velocityX += impulseX / s->mass;
	s->velocityY += impulseY / s->mass;
}

API(void, CSprite, SetPhysicsAngularImpulse, (Sprite *s, float impulse)) { s->angularVelocity += impulse / s->mass; }

API(int, CSprite, GetFirstContact, (Sprite *s))
{
	CSprite_PrepareToClearPhysicsContacts(s);
	return next_contact(s);
}

API(int, CSprite, GetNextContact, (Sprite *s)) { return next_contact(s); }
API(float, CSprite, GetContactWorldX, (Sprite *s)) { return s->contactX; }
API(float, CSprite, GetContactWorldY, (Sprite *s)) { return s->contactY; }
API(Sprite *, CSprite, GetContactSprite2, (Sprite *s)) { return s->contact; }

/* One step of 1/60 s for a sprite with physics on that is not static; the pending force goes. */
API(void, CSprite, UpdatePhysics, (Sprite *s))
{
	if (!s->physics || !s->physicsMode)
		return;
	s->velocityX += s->forceX / s->mass * STEP;
	s->velocityY += s->forceY / s->mass * STEP;
	s->angularVelocity += s->torque / s->mass * STEP;
	s->x += s->velocityX * STEP;
	s->y += s->velocityY * STEP;
	if (s->canRotate)
		s->angle += s->angularVelocity * STEP * 180 / PI;
	s->forceX = s->forceY = s->torque = 0;
}
