/* Stand-in for gdi32.dll's CreateRoundRectRgn (GPIWindow's round corners), for Linux under Mono.
 * Mono's System.Drawing takes an HRGN to be a libgdiplus region (Region.FromHrgn clones it), so the
 * rounded rectangle is built as a libgdiplus path of four corner arcs and returned as a region.
 * As on Windows, the corner ellipse is at most as large as the rectangle, and NULL means failure. */
#include <dlfcn.h>
#include <stddef.h>

typedef int (*CreatePathFn)(int fillMode, void **path);
typedef int (*AddPathArcFn)(void *path, float x, float y, float width, float height, float startAngle, float sweepAngle);
typedef int (*AddPathRectangleFn)(void *path, float x, float y, float width, float height);
typedef int (*ClosePathFigureFn)(void *path);
typedef int (*CreateRegionPathFn)(void *path, void **region);
typedef int (*DeletePathFn)(void *path);

static void *gdiplus(void)
{
    static void *library;
    if (library == NULL)
    {
        library = dlopen("libgdiplus.so.0", RTLD_LAZY | RTLD_NOLOAD);
        if (library == NULL)
            library = dlopen("libgdiplus.so.0", RTLD_LAZY);
    }
    return library;
}

void *CreateRoundRectRgn(int left, int top, int right, int bottom, int widthEllipse, int heightEllipse)
{
    void *library = gdiplus();
    void *path = NULL;
    void *region = NULL;
    int width, height, temp;
    CreatePathFn createPath;
    AddPathArcFn addArc;
    AddPathRectangleFn addRectangle;
    ClosePathFigureFn closeFigure;
    CreateRegionPathFn createRegion;
    DeletePathFn deletePath;

    if (library == NULL)
        return NULL;
    createPath = (CreatePathFn)dlsym(library, "GdipCreatePath");
    addArc = (AddPathArcFn)dlsym(library, "GdipAddPathArc");
    addRectangle = (AddPathRectangleFn)dlsym(library, "GdipAddPathRectangle");
    closeFigure = (ClosePathFigureFn)dlsym(library, "GdipClosePathFigure");
    createRegion = (CreateRegionPathFn)dlsym(library, "GdipCreateRegionPath");
    deletePath = (DeletePathFn)dlsym(library, "GdipDeletePath");
    if (!createPath || !addArc || !addRectangle || !closeFigure || !createRegion || !deletePath)
        return NULL;

    if (right < left) { temp = left; left = right; right = temp; }
    if (bottom < top) { temp = top; top = bottom; bottom = temp; }
    width = right - left;
    height = bottom - top;
    if (widthEllipse < 0) widthEllipse = -widthEllipse;
    if (heightEllipse < 0) heightEllipse = -heightEllipse;
    if (widthEllipse > width) widthEllipse = width;
    if (heightEllipse > height) heightEllipse = height;

    if (createPath(0 /* FillModeAlternate */, &path) != 0)
        return NULL;
    if (widthEllipse == 0 || heightEllipse == 0)
    {
        addRectangle(path, left, top, width, height);
    }
    else
    {
        addArc(path, left, top, widthEllipse, heightEllipse, 180, 90);
        addArc(path, right - widthEllipse, top, widthEllipse, heightEllipse, 270, 90);
        addArc(path, right - widthEllipse, bottom - heightEllipse, widthEllipse, heightEllipse, 0, 90);
        addArc(path, left, bottom - heightEllipse, widthEllipse, heightEllipse, 90, 90);
    }
    closeFigure(path);
    if (createRegion(path, &region) != 0)
        region = NULL;
    deletePath(path);
    return region;
}
