/*
 * Stand-in for the native engine 3DStestter.dat, which is not part of this project: plain state
 * that lets the Evvedex wrappers run. Nothing is drawn, simulated or rasterised.
 * This header holds what image.c, sprite.c and text.c share.
 */
#ifndef ENGINE_H
#define ENGINE_H

#include <pthread.h>
#include <stdlib.h>
#include <string.h>

#define PI 3.14159265358979f

/* Defines cls_name and exports it under the engine's entry point "3DStestter::cls::name". */
#define API(ret, cls, name, args) \
	ret cls##_##name args __asm__("\"3DStestter::" #cls "::" #name "\""); \
	ret cls##_##name args

typedef struct { void **items; int count; } List;
void list_add(List *list, void *item);
void list_remove(List *list, void *item);
/* A malloc'd copy of size bytes (one spare byte, so that size 0 gives a pointer too). */
void *copy_of(const void *from, size_t size);

/* The wrappers' finalizers release objects on their own thread: the shared tables take this. */
extern pthread_mutex_t engine_lock;

/* Returns a change flag and turns it off. */
static inline int take_flag(int *flag)
{
	int value = *flag;
	*flag = 0;
	return value;
}

typedef struct { char name[64]; int x, y, width, height; } SubImage;

typedef struct Image Image;
struct Image {
	unsigned id, texture, created, deleting, mipmap, filter[2], wrap[2];
	char *path;
	int width, height, resized;
	float scaled;
	unsigned char *pixels, *saved;
	int savedWidth, savedHeight;
	Image *parent;
	int hasUV;
	float u1, v1, u2, v2;
	List children, sprites;
	int *alpha, alphaCount;
	SubImage *subs;
	int subCount;
};

Image *image_new(void);
int image_load_file(Image *img, const char *file, int blackToAlpha);

#endif
