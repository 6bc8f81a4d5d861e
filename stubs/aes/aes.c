/* Stand-in for the game's native "aes" library (called from src/AESNativePlugin.cs through DllImport).
 * AES-CBC under the given key (16/24/32 bytes pick AES-128/192/256; other lengths are zero-padded or cut
 * to the next of these), a random IV written before the cipher text, and zero padding to whole blocks, so
 * both sizes follow from the input length alone. The cipher work is done by OpenSSL's libcrypto. */
#include <stdlib.h>
#include <string.h>
#include <openssl/evp.h>
#include <openssl/rand.h>

#define BLK 16

int aes_get_encrypted_size(int size) { return BLK + (size + BLK - 1) / BLK * BLK; }
int aes_get_decrypted_size(int size) { return size > BLK ? size - BLK : 0; }

static const EVP_CIPHER *cipher_for(const unsigned char *key, int keySize, unsigned char *k)
{
	int n = keySize <= 16 ? 16 : keySize <= 24 ? 24 : 32;
	memset(k, 0, 32);
	memcpy(k, key, keySize < n ? keySize : n);
	return n == 16 ? EVP_aes_128_cbc() : n == 24 ? EVP_aes_192_cbc() : EVP_aes_256_cbc();
}

static int run(int enc, const unsigned char *iv, const unsigned char *in, int len,
	unsigned char *out, const unsigned char *key, int keySize)
{
	unsigned char k[32];
	int n = 0, ok;
	EVP_CIPHER_CTX *ctx = EVP_CIPHER_CTX_new();
	ok = ctx && EVP_CipherInit_ex(ctx, cipher_for(key, keySize, k), NULL, k, iv, enc)
		&& EVP_CIPHER_CTX_set_padding(ctx, 0) && EVP_CipherUpdate(ctx, out, &n, in, len);
	EVP_CIPHER_CTX_free(ctx);
	return ok;
}

unsigned char *Encrypt(const unsigned char *raw, int rawSize, const unsigned char *key, int keySize)
{
	int size = aes_get_encrypted_size(rawSize), body = size - BLK;
	unsigned char *out = malloc(size), *plain = calloc(body ? body : 1, 1);
	if (!out || !plain || RAND_bytes(out, BLK) != 1) { free(out); free(plain); return NULL; }
	memcpy(plain, raw, rawSize);
	if (!run(1, out, plain, body, out + BLK, key, keySize)) { free(out); out = NULL; }
	free(plain);
	return out;
}

unsigned char *Decrypt(const unsigned char *encrypted, int encryptedSize, const unsigned char *key, int keySize)
{
	int size = aes_get_decrypted_size(encryptedSize);
	unsigned char *out = malloc(size ? size : 1);
	if (!out) return NULL;
	if (size % BLK || !run(0, encrypted, encrypted + BLK, size, out, key, keySize)) { free(out); return NULL; }
	return out;
}

void FreeBlock(unsigned char *ptr) { free(ptr); }
