/*
 * Stand-in for the Windows functions that CalteBex calls through DllImport
 * where there is no Windows: the CryptoAPI calls of Crypto (advapi32.dll) and
 * MessageBeep of AxisDlg (User32.dll). CalteBex.dll.config maps both DLLs to
 * this library. The hash is MD5 and the derived key a 128-bit RC4 key, as the
 * Microsoft Enhanced provider gives them (no salt), computed with libcrypto.
 */
#define OPENSSL_SUPPRESS_DEPRECATED
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <openssl/md5.h>
#include <openssl/rc4.h>

typedef int BOOL;
typedef uint32_t DWORD;

#define CALG_MD5 0x8003u
#define CALG_RC4 0x6801u

struct hash { MD5_CTX ctx; };
struct key { unsigned char bytes[MD5_DIGEST_LENGTH]; RC4_KEY state; };

BOOL CryptAcquireContext(void **phProv, const char *container, const char *provider, DWORD type, DWORD flags)
{
	*phProv = malloc(1);
	return *phProv != NULL;
}

BOOL CryptReleaseContext(void *hProv, DWORD flags)
{
	free(hProv);
	return 1;
}

BOOL CryptCreateHash(void *hProv, DWORD algid, void *hKey, DWORD flags, struct hash **phHash)
{
	if (algid != CALG_MD5)
		return 0;
	*phHash = malloc(sizeof(struct hash));
	if (*phHash == NULL)
		return 0;
	MD5_Init(&(*phHash)->ctx);
	return 1;
}

BOOL CryptHashData(struct hash *hHash, const unsigned char *data, DWORD len, DWORD flags)
{
	return MD5_Update(&hHash->ctx, data, len);
}

BOOL CryptDeriveKey(void *hProv, DWORD algid, struct hash *hBaseData, DWORD flags, struct key **phKey)
{
	if (algid != CALG_RC4)
		return 0;
	*phKey = malloc(sizeof(struct key));
	if (*phKey == NULL)
		return 0;
	MD5_Final((*phKey)->bytes, &hBaseData->ctx);
	RC4_set_key(&(*phKey)->state, MD5_DIGEST_LENGTH, (*phKey)->bytes);
	return 1;
}

/* RC4 works in place; after the final piece the key starts its stream again */
static BOOL crypt(struct key *hKey, BOOL final, unsigned char *data, DWORD *len)
{
	if (data == NULL)
		return 1;
	RC4(&hKey->state, *len, data, data);
	if (final)
		RC4_set_key(&hKey->state, MD5_DIGEST_LENGTH, hKey->bytes);
	return 1;
}

BOOL CryptEncrypt(struct key *hKey, void *hHash, BOOL final, DWORD flags, unsigned char *data, DWORD *len, DWORD bufLen)
{
	return crypt(hKey, final, data, len);
}

BOOL CryptDecrypt(struct key *hKey, void *hHash, BOOL final, DWORD flags, unsigned char *data, DWORD *len)
{
	return crypt(hKey, final, data, len);
}

BOOL CryptDestroyHash(struct hash *hHash)
{
	free(hHash);
	return 1;
}

BOOL CryptDestroyKey(struct key *hKey)
{
	free(hKey);
	return 1;
}

BOOL MessageBeep(DWORD type)
{
	return 1;
}
