/*
 * Stand-in for the image part of the native engine (CImage, agk::GetImagePtr), which is not part
 * of this project: an ID table and RGBA8 pixels in memory, PNG files through libpng, QR codes
 * through libqrencode and libzbar. Nothing reaches a GPU, a camera, a screen or a printer.
 */
#include "engine.h"
#include <png.h>
#include <qrencode.h>
#include <stdio.h>
#include <zbar.h>

pthread_mutex_t engine_lock = PTHREAD_MUTEX_INITIALIZER;

static List images;            /* item id-1: the live image with that ID, or NULL once released */
static List cache;             /* CacheEntry items filled by PreCache */
static unsigned boundTextures[32];

typedef struct { char *file; float scaleX, scaleY; int width, height; unsigned char *pixels; } CacheEntry;

void list_add(List *list, void *item)
{
	list->items = realloc(list->items, (list->count + 1) * sizeof(void *));
	list->items[list->count++] = item;
}

void list_remove(List *list, void *item)
{
	for (int i = 0; i < list->count; i++)
		if (list->items[i] == item) {
			memmove(list->items + i, list->items + i + 1, (--list->count - i) * sizeof(void *));
			return;
		}
}

Image *image_new(void)
{
	Image *img = calloc(1, sizeof(Image));
	img->filter[0] = img->filter[1] = 1;
	img->u2 = img->v2 = img->scaled = 1;
	pthread_mutex_lock(&engine_lock);
	list_add(&images, img);
	img->id = img->texture = images.count;
	pthread_mutex_unlock(&engine_lock);
	return img;
}

void *copy_of(const void *from, size_t size)
{
	void *to = malloc(size + 1);
	if (size)
		memcpy(to, from, size);
	return to;
}

/* Gives the image a new size and takes pixels as its own; NULL pixels are all zero. */
static void set_pixels(Image *img, int width, int height, unsigned char *pixels)
{
	free(img->pixels);
	img->width = width;
	img->height = height;
	img->pixels = pixels ? pixels : calloc((size_t)width * height * 4 + 1, 1);
	img->created = 1;
}

static unsigned char *scaled_copy(const unsigned char *from, int width, int height, int newWidth, int newHeight)
{
	unsigned char *to = calloc((size_t)newWidth * newHeight * 4 + 1, 1);
	if (width > 0 && height > 0)
		for (int y = 0; y < newHeight; y++)
			for (int x = 0; x < newWidth; x++)
				memcpy(to + ((size_t)y * newWidth + x) * 4,
				       from + ((size_t)(y * height / newHeight) * width + x * width / newWidth) * 4, 4);
	return to;
}

/* Decodes a PNG file, or size bytes at data when file is NULL, into RGBA8. */
static unsigned char *decode_png(const char *file, const void *data, size_t size, int *width, int *height)
{
	png_image png;
	memset(&png, 0, sizeof png);
	png.version = PNG_IMAGE_VERSION;
	if (!(file ? png_image_begin_read_from_file(&png, file) : png_image_begin_read_from_memory(&png, data, size)))
		return NULL;
	png.format = PNG_FORMAT_RGBA;
	unsigned char *pixels = malloc(PNG_IMAGE_SIZE(png) + 1);
	if (!png_image_finish_read(&png, NULL, pixels, 0, NULL)) {
		free(pixels);
		return NULL;
	}
	*width = png.width;
	*height = png.height;
	return pixels;
}

static void black_to_alpha(unsigned char *pixels, int count)
{
	for (int i = 0; i < count; i++, pixels += 4)
		if (!pixels[0] && !pixels[1] && !pixels[2])
			pixels[3] = 0;
}

static void set_path(Image *img, const char *path)
{
	free(img->path);
	img->path = strdup(path);
}

int image_load_file(Image *img, const char *file, int blackToAlpha)
{
	int width, height;
	unsigned char *pixels = file ? decode_png(file, NULL, 0, &width, &height) : NULL;
	if (!pixels)
		return 0;
	if (blackToAlpha)
		black_to_alpha(pixels, width * height);
	set_pixels(img, width, height, pixels);
	set_path(img, file);
	return 1;
}

static void save_pixels(Image *img)
{
	free(img->saved);
	img->saved = copy_of(img->pixels ? img->pixels : (unsigned char *)"", (size_t)img->width * img->height * 4);
	img->savedWidth = img->width;
	img->savedHeight = img->height;
}

static int next_power_of_two(int value)
{
	int power = 1;
	while (power < value)
		power *= 2;
	return power;
}

API(Image *, agk, GetImagePtr, (unsigned id))
{
	pthread_mutex_lock(&engine_lock);
	Image *img = id >= 1 && (int)id <= images.count ? images.items[id - 1] : NULL;
	pthread_mutex_unlock(&engine_lock);
	return img;
}

API(Image *, CImage, CreateImage, (void)) { return image_new(); }

API(Image *, CImage, CreateImageFromFile, (const char *file))
{
	Image *img = image_new();
	image_load_file(img, file, 0);
	return img;
}

API(void, CImage, ReleaseImage, (Image *img))
{
	if (!img)
		return;
	pthread_mutex_lock(&engine_lock);
	if (images.items[img->id - 1] == img)
		images.items[img->id - 1] = NULL;
	img->deleting = 1;
	pthread_mutex_unlock(&engine_lock);
}

API(void, CImage, BindTexture, (unsigned texture, unsigned stage))
{
	if (stage < 32)
		boundTextures[stage] = texture;
}

API(void, CImage, SaveAllImages, (void))
{
	pthread_mutex_lock(&engine_lock);
	for (int i = 0; i < images.count; i++)
		if (images.items[i])
			save_pixels(images.items[i]);
	pthread_mutex_unlock(&engine_lock);
}

API(void, CImage, ReloadAllImages, (void))
{
	pthread_mutex_lock(&engine_lock);
	for (int i = 0; i < images.count; i++) {
		Image *img = images.items[i];
		if (img && img->saved)
			set_pixels(img, img->savedWidth, img->savedHeight,
			           copy_of(img->saved, (size_t)img->savedWidth * img->savedHeight * 4));
	}
	pthread_mutex_unlock(&engine_lock);
}

API(void, CImage, SaveSubImages, (Image *img))
{
	for (int i = 0; i < img->children.count; i++)
		save_pixels(img->children.items[i]);
}

API(int, CImage, GetSupportsNPOT, (void)) { return 1; }
API(int, CImage, GetMaxTextureSize, (void)) { return 4096; }

API(void, CImage, AddChild, (Image *img, Image *child)) { list_add(&img->children, child); }
API(void, CImage, RemoveChild, (Image *img, Image *child)) { list_remove(&img->children, child); }
API(void, CImage, AddSprite, (Image *img, void *sprite)) { list_add(&img->sprites, sprite); }
API(void, CImage, RemoveSprite, (Image *img, void *sprite)) { list_remove(&img->sprites, sprite); }

API(void, CImage, OverrideTexture, (Image *img, unsigned texture, int width, int height))
{
	img->texture = texture;
	set_pixels(img, width, height, NULL);
}

API(void, CImage, LoadFromData, (Image *img, int width, int height, const unsigned char *bits, int format))
{
	set_pixels(img, width, height, copy_of(bits, (size_t)width * height * 4));
}

API(void, CImage, LoadSubRegionFromData, (Image *img, int x, int y, int width, int height, const unsigned char *bits, int format))
{
	for (int row = 0; row < height; row++)
		for (int col = 0; col < width; col++)
			if (x + col >= 0 && x + col < img->width && y + row >= 0 && y + row < img->height)
				memcpy(img->pixels + ((size_t)(y + row) * img->width + x + col) * 4, bits + ((size_t)row * width + col) * 4, 4);
}

API(int, CImage, GetRawData, (Image *img, unsigned char **data))
{
	int size = img->width * img->height * 4;
	if (size)
		memcpy(*data, img->pixels, size);
	return size;
}

API(void, CImage, Bind, (Image *img, unsigned stage)) { CImage_BindTexture(img->texture, stage); }

API(void, CImage, UnBind, (Image *img))
{
	for (int stage = 0; stage < 32; stage++)
		if (boundTextures[stage] == img->texture)
			boundTextures[stage] = 0;
}

API(void, CImage, CreateFromScreen, (Image *img, int x, int y, int width, int height))
{
	set_pixels(img, width, height, NULL);
}

/* This image becomes the width x height region of from at srcX, srcY; pixels outside from are zero. */
API(void, CImage, CopyFrom, (Image *img, Image *from, int srcX, int srcY, int width, int height))
{
	unsigned char *pixels = calloc((size_t)width * height * 4 + 1, 1);
	for (int y = 0; y < height; y++)
		for (int x = 0; x < width; x++)
			if (srcX + x >= 0 && srcX + x < from->width && srcY + y >= 0 && srcY + y < from->height)
				memcpy(pixels + ((size_t)y * width + x) * 4, from->pixels + ((size_t)(srcY + y) * from->width + srcX + x) * 4, 4);
	set_pixels(img, width, height, pixels);
}

API(int, CImage, ChooseFromSystem, (Image *img))
{
	const char *file = getenv("EVVEDEX_CHOOSE_IMAGE");
	return file && image_load_file(img, file, 0);
}

API(int, CImage, CaptureFromCamera, (Image *img))
{
	set_pixels(img, 640, 480, NULL);
	for (int i = 0; i < 640 * 480; i++)
		img->pixels[i * 4 + 3] = 255;
	return 1;
}

API(int, CImage, DecodeQR, (Image *img, char **code))
{
	int count = img->width * img->height;
	unsigned char *grey = malloc(count + 1);
	for (int i = 0; i < count; i++)
		grey[i] = (img->pixels[i * 4] + img->pixels[i * 4 + 1] + img->pixels[i * 4 + 2]) / 3;
	zbar_image_scanner_t *scanner = zbar_image_scanner_create();
	zbar_image_scanner_set_config(scanner, 0, ZBAR_CFG_ENABLE, 1);
	zbar_image_t *image = zbar_image_create();
	zbar_image_set_format(image, zbar_fourcc('Y', '8', '0', '0'));
	zbar_image_set_size(image, img->width, img->height);
	zbar_image_set_data(image, grey, count, zbar_image_free_data);
	int found = zbar_scan_image(scanner, image);
	const zbar_symbol_t *symbol = zbar_image_first_symbol(image);
	*code = strdup(found > 0 && symbol ? zbar_symbol_get_data(symbol) : "");
	zbar_image_destroy(image);
	zbar_image_scanner_destroy(scanner);
	return found > 0 ? found : 0;
}

/* Black modules on white, 4 pixels a module, with a quiet zone of 4 modules. */
API(int, CImage, EncodeQR, (Image *img, const char *text, int errormode))
{
	QRcode *qr = QRcode_encodeString(text, 0, (QRecLevel)errormode, QR_MODE_8, 1);
	if (!qr)
		return 0;
	int size = (qr->width + 8) * 4;
	unsigned char *pixels = malloc((size_t)size * size * 4);
	memset(pixels, 255, (size_t)size * size * 4);
	for (int y = 0; y < size; y++)
		for (int x = 0; x < size; x++) {
			int mx = x / 4 - 4, my = y / 4 - 4;
			if (mx >= 0 && my >= 0 && mx < qr->width && my < qr->width && (qr->data[my * qr->width + mx] & 1))
				memset(pixels + ((size_t)y * size + x) * 4, 0, 3);
		}
	QRcode_free(qr);
	set_pixels(img, size, size, pixels);
	return 1;
}

API(void, CImage, Print, (Image *img, float size))
{
	printf("image %u: %d x %d, size %g\n", img->id, img->width, img->height, size);
	fflush(stdout);
}

API(void, CImage, GenerateMipmaps, (Image *img)) { img->mipmap = 1; }

API(void, CImage, CreateColorImage, (Image *img, unsigned red, unsigned green, unsigned blue, unsigned alpha))
{
	unsigned char pixel[4] = { red, green, blue, alpha };
	set_pixels(img, 1, 1, copy_of(pixel, 4));
}

API(void, CImage, CreateBlankImage, (Image *img, unsigned width, unsigned height, unsigned format, unsigned mipmap))
{
	set_pixels(img, width, height, NULL);
	img->mipmap = mipmap;
}

API(unsigned, CImage, GetCreated, (Image *img)) { return img->created; }
API(unsigned, CImage, GetID, (Image *img)) { return img->id; }
API(float, CImage, GetU1, (Image *img)) { return img->u1; }
API(float, CImage, GetV1, (Image *img)) { return img->v1; }
API(float, CImage, GetU2, (Image *img)) { return img->u2; }
API(float, CImage, GetV2, (Image *img)) { return img->v2; }
API(int, CImage, GetWidth, (Image *img)) { return img->width; }
API(int, CImage, GetHeight, (Image *img)) { return img->height; }
API(const char *, CImage, GetPath, (Image *img)) { return img->path; }
API(int, CImage, HasParent, (Image *img)) { return img->parent != NULL; }
API(int, CImage, HasUVBounds, (Image *img)) { return img->hasUV; }
API(int, CImage, IsAtlas, (Image *img)) { return img->subCount > 0 || img->children.count > 0; }
API(int, CImage, IsResized, (Image *img)) { return img->resized; }
API(float, CImage, GetScaledAmount, (Image *img)) { return img->scaled; }
API(int, CImage, IsDeleting, (Image *img)) { return img->deleting; }
API(Image *, CImage, GetParent, (Image *img)) { return img->parent; }
API(unsigned, CImage, GetTextureID, (Image *img)) { return img->texture; }

API(int, CImage, IsTransparent, (Image *img))
{
	for (int i = 0; i < img->width * img->height; i++)
		if (img->pixels[i * 4 + 3] < 255)
			return 1;
	return 0;
}

API(int, CImage, GetTotalWidth, (Image *img)) { return img->parent ? img->parent->width : img->width; }
API(int, CImage, GetTotalHeight, (Image *img)) { return img->parent ? img->parent->height : img->height; }
API(int, CImage, GetTotalWidth2, (Image *img)) { return next_power_of_two(CImage_GetTotalWidth(img)); }
API(int, CImage, GetTotalHeight2, (Image *img)) { return next_power_of_two(CImage_GetTotalHeight(img)); }

API(int, CImage, Load, (Image *img, const char *file, int blackToAlpha)) { return image_load_file(img, file, blackToAlpha); }

/* data holds a PNG, whose length is found by walking its chunks to IEND; subData holds count
 * text lines "name x y width height" for the sub-image table. */
API(int, CImage, LoadPNGFromMemory, (Image *img, const unsigned char *data, const char *subData, unsigned count, int blackToAlpha))
{
	if (png_sig_cmp(data, 0, 8))
		return 0;
	const unsigned char *chunk = data + 8;
	for (int end = 0; !end;) {
		unsigned length = (unsigned)chunk[0] << 24 | chunk[1] << 16 | chunk[2] << 8 | chunk[3];
		end = !memcmp(chunk + 4, "IEND", 4);
		chunk += 12 + length;
	}
	int width, height;
	unsigned char *pixels = decode_png(NULL, data, chunk - data, &width, &height);
	if (!pixels)
		return 0;
	if (blackToAlpha)
		black_to_alpha(pixels, width * height);
	set_pixels(img, width, height, pixels);
	free(img->subs);
	img->subs = calloc(count + 1, sizeof(SubImage));
	for (img->subCount = 0; img->subCount < (int)count; img->subCount++) {
		SubImage *sub = &img->subs[img->subCount];
		int used = 0;
		if (sscanf(subData, "%63s %d %d %d %d%n", sub->name, &sub->x, &sub->y, &sub->width, &sub->height, &used) != 5)
			break;
		subData += used;
	}
	return 1;
}

/* This image becomes the width x height region of parent at x, y, with the UVs u1, v1 to u2, v2. */
static void make_sub_image(Image *img, Image *parent, int x, int y, int width, int height, float u1, float v1, float u2, float v2)
{
	CImage_CopyFrom(img, parent, x, y, width, height);
	img->parent = parent;
	img->hasUV = 1;
	img->u1 = u1;
	img->v1 = v1;
	img->u2 = u2;
	img->v2 = v2;
}

API(void, CImage, ManualSubImage, (Image *img, Image *parent, int x, int y, int width, int height))
{
	float pw = parent->width, ph = parent->height;
	make_sub_image(img, parent, x, y, width, height, x / pw, y / ph, (x + width) / pw, (y + height) / ph);
}

API(void, CImage, OverrideSubImage, (Image *img, Image *parent, int width, int height, float u1, float v1, float u2, float v2))
{
	make_sub_image(img, parent, (int)(u1 * parent->width), (int)(v1 * parent->height), width, height, u1, v1, u2, v2);
}

API(int, CImage, LoadSubImage, (Image *img, Image *parent, const char *name, int silent))
{
	for (int i = 0; i < parent->subCount; i++)
		if (!strcmp(parent->subs[i].name, name)) {
			SubImage *sub = &parent->subs[i];
			CImage_ManualSubImage(img, parent, sub->x, sub->y, sub->width, sub->height);
			return 1;
		}
	if (!silent)
		fprintf(stderr, "sub image \"%s\" is not in image %u\n", name, parent->id);
	return 0;
}

static unsigned char *decode_scaled(const char *file, float scaleX, float scaleY, int *width, int *height)
{
	int w, h;
	unsigned char *pixels = decode_png(file, NULL, 0, &w, &h);
	if (!pixels)
		return NULL;
	*width = (int)(w * scaleX);
	*height = (int)(h * scaleY);
	unsigned char *scaled = scaled_copy(pixels, w, h, *width, *height);
	free(pixels);
	return scaled;
}

API(void, CImage, PreCache, (const char *file, float scaleX, float scaleY))
{
	CacheEntry entry = { strdup(file), scaleX, scaleY };
	entry.pixels = decode_scaled(file, scaleX, scaleY, &entry.width, &entry.height);
	if (entry.pixels)
		list_add(&cache, copy_of(&entry, sizeof entry));
	else
		free(entry.file);
}

API(int, CImage, GetCachingFinished, (void)) { return 1; }

API(int, CImage, LoadResized, (Image *img, const char *file, float scaleX, float scaleY, int useCache))
{
	int width, height;
	unsigned char *pixels = NULL;
	for (int i = 0; useCache && !pixels && i < cache.count; i++) {
		CacheEntry *entry = cache.items[i];
		if (!strcmp(entry->file, file) && entry->scaleX == scaleX && entry->scaleY == scaleY) {
			width = entry->width;
			height = entry->height;
			pixels = copy_of(entry->pixels, (size_t)width * height * 4);
		}
	}
	if (!pixels && !(pixels = decode_scaled(file, scaleX, scaleY, &width, &height)))
		return 0;
	set_pixels(img, width, height, pixels);
	set_path(img, file);
	img->scaled = scaleX;
	img->resized = scaleX != 1 || scaleY != 1;
	return 1;
}

API(void, CImage, Resize, (Image *img, int width, int height))
{
	set_pixels(img, width, height, scaled_copy(img->pixels, img->width, img->height, width, height));
	img->resized = 1;
}

API(void, CImage, CreateAlphaPixels, (Image *img, int size))
{
	free(img->alpha);
	img->alpha = calloc(size + 1, sizeof(int));
	img->alphaCount = size;
}

API(void, CImage, CheckAndBuildAlphaPixels, (Image *img))
{
	if (img->alpha)
		return;
	CImage_CreateAlphaPixels(img, img->width * img->height);
	for (int i = 0; i < img->alphaCount; i++)
		img->alpha[i] = img->pixels[i * 4 + 3];
}

API(void, CImage, SetAlphaPixel, (Image *img, int index, int value))
{
	if (index >= 0 && index < img->alphaCount)
		img->alpha[index] = value;
}

API(int, CImage, GetAlphaPixel, (Image *img, int x, int y))
{
	int index = y * img->width + x;
	return x >= 0 && y >= 0 && x < img->width && y < img->height && index < img->alphaCount ? img->alpha[index] : 0;
}

API(int, CImage, GetAlphaPixelUV, (Image *img, float u, float v))
{
	return CImage_GetAlphaPixel(img, (int)(u * img->width), (int)(v * img->height));
}

API(void, CImage, SetMagFilter, (Image *img, unsigned mode)) { img->filter[0] = mode; }
API(void, CImage, SetMinFilter, (Image *img, unsigned mode)) { img->filter[1] = mode; }
API(void, CImage, SetWrapU, (Image *img, unsigned mode)) { img->wrap[0] = mode; }
API(void, CImage, SetWrapV, (Image *img, unsigned mode)) { img->wrap[1] = mode; }

API(void, CImage, Save, (Image *img, const char *file))
{
	png_image png;
	memset(&png, 0, sizeof png);
	png.version = PNG_IMAGE_VERSION;
	png.width = img->width;
	png.height = img->height;
	png.format = PNG_FORMAT_RGBA;
	png_image_write_to_file(&png, file, 0, img->pixels, 0, NULL);
}

/* Channel src (1 to 4: red, green, blue, alpha) of source goes into channel dst at dstX, dstY. */
API(void, CImage, SetMask, (Image *img, Image *source, int dst, int src, int dstX, int dstY))
{
	if (dst < 1 || dst > 4 || src < 1 || src > 4)
		return;
	for (int y = 0; y < source->height; y++)
		for (int x = 0; x < source->width; x++)
			if (dstX + x >= 0 && dstX + x < img->width && dstY + y >= 0 && dstY + y < img->height)
				img->pixels[((size_t)(dstY + y) * img->width + dstX + x) * 4 + dst - 1] =
					source->pixels[((size_t)y * source->width + x) * 4 + src - 1];
}

API(void, CImage, SetTransparentColor, (Image *img, int red, int green, int blue))
{
	for (int i = 0; i < img->width * img->height; i++) {
		unsigned char *pixel = img->pixels + i * 4;
		if (pixel[0] == red && pixel[1] == green && pixel[2] == blue)
			pixel[3] = 0;
	}
}
