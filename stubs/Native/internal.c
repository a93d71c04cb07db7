/* Stand-in for the iOS native side of the game (the store and the movie player that
   [DllImport("__Internal")] reaches). Each entry hands its call to the handler that
   stubs/Native/IosNative.cs installs, which prints it and answers as the device would. */
typedef void (*handler_t)(const char *fn, const char *a, const char *b, const char *c, const char *d, int flag);
static handler_t handler;

void native_set_handler(handler_t h) { handler = h; }
static void call(const char *fn, const char *a, const char *b, const char *c, const char *d, int flag)
{
	if (handler) handler(fn, a, b, c, d, flag);
}

int CanPurchase(void) { call("CanPurchase", 0, 0, 0, 0, 0); return 0; }
void BuySomething(const char *pid, const char *obj, const char *fun, const char *val) { call("BuySomething", pid, obj, fun, val, 0); }
void RestoreBuy(void) { call("RestoreBuy", 0, 0, 0, 0, 0); }
void init(void) { call("init", 0, 0, 0, 0, 0); }
void RemoveObserver(void) { call("RemoveObserver", 0, 0, 0, 0, 0); }
void addMoviePlayer(const char *obj, const char *method, int isOp) { call("addMoviePlayer", obj, method, 0, 0, isOp); }
