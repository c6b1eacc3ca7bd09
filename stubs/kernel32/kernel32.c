/*
 * kernel32 のスタンドイン: KKDE の spilib が DllImport("kernel32") で呼ぶ関数だけを Linux で行う小さなライブラリ。
 * libkernel32.so として KKDE.exe の隣に置く。プラグインは dlopen で読み込み、ハンドルはメモリブロックのアドレスそのもの。
 */
#include <dlfcn.h>
#include <stdlib.h>

void *LoadLibrary(const char *fileName)
{
	return dlopen(fileName, RTLD_NOW);
}

void *GetProcAddress(void *module, const char *procName)
{
	return dlsym(module, procName);
}

int FreeLibrary(void *module)
{
	return dlclose(module) == 0;
}

void *LocalLock(void *mem)
{
	return mem;
}

int LocalUnlock(void *mem)
{
	(void)mem;
	return 0;
}

void *LocalFree(void *mem)
{
	free(mem);
	return NULL;
}
