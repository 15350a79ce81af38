/* Stand-in for the handheld's native screenshot library ("ScreenShots"): never busy, keeps the
   three parameters it is given and, on capture, prints one line naming them instead of saving
   a picture. Built by Juego.csproj into libScreenShots.so beside the program. */
#include <stdio.h>
#include <string.h>

static char titulo[256], juego[256], comentario[256];

int PrxIsBusy(void)
{
	return 0;
}

/* A missing parameter is refused with a negative code, as the device refuses bad arguments. */
int PrxSetScreenShotParams(const char *photoTitle, const char *gameTitle, const char *gameComment)
{
	if (photoTitle == NULL || gameTitle == NULL || gameComment == NULL)
		return -1;
	snprintf(titulo, sizeof titulo, "%s", photoTitle);
	snprintf(juego, sizeof juego, "%s", gameTitle);
	snprintf(comentario, sizeof comentario, "%s", gameComment);
	return 0;
}

int PrxCaptureScreenShot(void)
{
	printf("screenshot %s | %s | %s\n", titulo, juego, comentario);
	fflush(stdout);
	return 0;
}
