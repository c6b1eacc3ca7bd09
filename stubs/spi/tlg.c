/*
 * TLG の Susie プラグイン（tlg.spi）のスタンドイン: TLG5 を展開する小さなプラグイン。
 * spilib が呼ぶ GetPluginInfo、GetPicture、ConfigurationDlg だけを持つ。
 * GetPicture が返すハンドルは malloc したブロックのアドレス（kernel32 のスタンドインの LocalFree で解放する）。
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static const char *pluginInfo[] = { "00IN", "TLG5 プラグインのスタンドイン（stubs/spi）", "*.tlg", "TLG" };

int32_t GetPluginInfo(int32_t infoNo, char *buf, int32_t bufLen)
{
	if (infoNo < 0 || infoNo > 3 || bufLen <= 0)
		return 0;
	strncpy(buf, pluginInfo[infoNo], bufLen - 1);
	buf[bufLen - 1] = '\0';
	return (int32_t)strlen(buf);
}

static uint32_t readUInt32(const unsigned char *p)
{
	return p[0] | p[1] << 8 | p[2] << 16 | (uint32_t)p[3] << 24;
}

/* TLG5 を展開して 32 ビットの DIB（下の行から）にする。0 で成功、2 は未知の形式、3 は壊れたデータ、4 はメモリ不足 */
static int decodeTlg5(const unsigned char *data, long size, void **info, void **bits)
{
	if (size < 24 || memcmp(data, "TLG5.0\0raw\x1a", 11) != 0)
		return 2;
	int colors = data[11];
	uint32_t width = readUInt32(data + 12), height = readUInt32(data + 16), blockHeight = readUInt32(data + 20);
	if ((colors != 3 && colors != 4) || width == 0 || height == 0 || blockHeight == 0 || width > 65536 || height > 65536)
		return 3;
	long pos = 24 + (long)((height + blockHeight - 1) / blockHeight) * 4;
	unsigned char ring[4096] = { 0 };
	unsigned int r = 0;
	unsigned char *pixels = calloc((size_t)width * height, 4);
	unsigned char *colorBuf[4];
	for (int c = 0; c < 4; c++)
		colorBuf[c] = malloc((size_t)width * blockHeight);
	int result = pixels && colorBuf[0] && colorBuf[1] && colorBuf[2] && colorBuf[3] ? 0 : 4;

	for (uint32_t y0 = 0; result == 0 && y0 < height; y0 += blockHeight) {
		uint32_t rows = height - y0 < blockHeight ? height - y0 : blockHeight;
		size_t need = (size_t)width * rows;
		for (int c = 0; c < colors && result == 0; c++) {
			if (pos + 5 > size) { result = 3; break; }
			int mark = data[pos];
			long len = readUInt32(data + pos + 1);
			pos += 5;
			if (len < 0 || pos + len > size) { result = 3; break; }
			const unsigned char *in = data + pos, *end = in + len;
			unsigned char *out = colorBuf[c];
			size_t n = 0;
			if (mark != 0) {
				if ((size_t)len < need) { result = 3; break; }
				memcpy(out, in, need);
				n = need;
			} else {
				/* LZSS: フラグの下位ビットから、0 はリテラル、1 は（位置, 長さ）の参照 */
				while (n < need && in < end) {
					int flags = *in++;
					for (int bit = 0; bit < 8 && n < need && in < end; bit++) {
						if (flags & (1 << bit)) {
							if (in + 2 > end) { result = 3; break; }
							unsigned int from = in[0] | (in[1] & 0x0f) << 8;
							unsigned int count = (in[1] >> 4) + 3;
							in += 2;
							if (count == 18) {
								if (in >= end) { result = 3; break; }
								count += *in++;
							}
							while (count-- > 0 && n < need) {
								unsigned char v = ring[from];
								out[n++] = v;
								ring[r] = v;
								r = (r + 1) & 0xfff;
								from = (from + 1) & 0xfff;
							}
						} else {
							unsigned char v = *in++;
							out[n++] = v;
							ring[r] = v;
							r = (r + 1) & 0xfff;
						}
					}
				}
				if (result == 0 && n < need)
					result = 3;
			}
			pos += len;
		}
		/* 色差と横方向の和を戻し、上の画素に足す */
		for (uint32_t y = 0; result == 0 && y < rows; y++) {
			unsigned char sumB = 0, sumG = 0, sumR = 0, sumA = 0;
			unsigned char *line = pixels + (size_t)(y0 + y) * width * 4;
			for (uint32_t x = 0; x < width; x++) {
				size_t i = (size_t)y * width + x;
				unsigned char g = colorBuf[1][i];
				sumB += (unsigned char)(colorBuf[0][i] + g);
				sumG += g;
				sumR += (unsigned char)(colorBuf[2][i] + g);
				if (colors == 4)
					sumA += colorBuf[3][i];
				unsigned char *p = line + x * 4;
				const unsigned char *above = y0 + y > 0 ? p - (size_t)width * 4 : NULL;
				p[0] = (above ? above[0] : 0) + sumB;
				p[1] = (above ? above[1] : 0) + sumG;
				p[2] = (above ? above[2] : 0) + sumR;
				p[3] = (above ? above[3] : 0) + sumA;
			}
		}
	}
	for (int c = 0; c < 4; c++)
		free(colorBuf[c]);
	if (result != 0) {
		free(pixels);
		return result;
	}
	if (colors == 3)
		for (size_t i = 0; i < (size_t)width * height; i++)
			pixels[i * 4 + 3] = 255;

	/* BITMAPINFOHEADER と、下の行から並べた画素 */
	unsigned char *header = calloc(40, 1);
	unsigned char *dib = malloc((size_t)width * height * 4);
	if (!header || !dib) {
		free(header); free(dib); free(pixels);
		return 4;
	}
	int32_t h32 = (int32_t)height, w32 = (int32_t)width, headerSize = 40;
	int16_t planes = 1, bitCount = 32;
	memcpy(header, &headerSize, 4);
	memcpy(header + 4, &w32, 4);
	memcpy(header + 8, &h32, 4);
	memcpy(header + 12, &planes, 2);
	memcpy(header + 14, &bitCount, 2);
	for (uint32_t y = 0; y < height; y++)
		memcpy(dib + (size_t)(height - 1 - y) * width * 4, pixels + (size_t)y * width * 4, (size_t)width * 4);
	free(pixels);
	*info = header;
	*bits = dib;
	return 0;
}

/* flag の下位 3 ビットが 0 のとき buf はファイル名、len はファイル内のオフセット */
int32_t GetPicture(const char *buf, int32_t len, uint32_t flag, void **pHBInfo, void **pHBm, void *progressCallback, int32_t data)
{
	(void)progressCallback; (void)data;
	if ((flag & 7) != 0)
		return -1;
	FILE *fp = fopen(buf, "rb");
	if (!fp)
		return 6;
	fseek(fp, 0, SEEK_END);
	long size = ftell(fp) - len;
	if (size < 0) {
		fclose(fp);
		return 6;
	}
	unsigned char *file = malloc(size > 0 ? size : 1);
	if (!file) {
		fclose(fp);
		return 4;
	}
	fseek(fp, len, SEEK_SET);
	long got = (long)fread(file, 1, size, fp);
	fclose(fp);
	int result = got == size ? decodeTlg5(file, size, pHBInfo, pHBm) : 6;
	free(file);
	return result;
}

int32_t ConfigurationDlg(void *parent, int32_t fnc)
{
	(void)parent; (void)fnc;
	return -1;
}
