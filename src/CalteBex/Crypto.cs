/*
 * Encrypts and decrypts byte arrays through the Windows CryptoAPI, deriving an RC4 key from an MD5
 * hash of a secret. Encrypt hashes an ASCII passphrase through GetCryptoKey, works on its own
 * local provider context and returns a new buffer. Decrypt hashes the bytes stored by SetKey and
 * overwrites its argument in place only on success. SetupCryptionClient keeps a provider handle in
 * a field that Decrypt uses, then releases and clears, so each Decrypt call reacquires it.
 * CryptoAPI failures routed through Failed become a SystemException carrying the system error
 * text.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace CalteBex
{
    /// <summary>
    /// Class to handle encrypting and decrypting of data using CryptoAPI.
    /// </summary>
    public class Crypto
    {
        /// <summary>
        /// Passed to CryptAcquireContext so the provider opens without a stored key container,
        /// which is enough for keys derived only for a single call.
        /// </summary>
        public const uint CRYPT_VERIFYCONTEXT = 0xF0000000;

        /// <summary>
        /// P/Invoke declarations and constants for the advapi32 crypto calls and the kernel32 error
        /// calls used below.
        /// </summary>
        private class WinApi
        {
            // algorithm identifier definitions	
            private const uint ALG_CLASS_HASH = (4 << 13);
            private const uint ALG_TYPE_ANY = (0);
            private const uint ALG_CLASS_DATA_ENCRYPT = (3 << 13);
            private const uint ALG_TYPE_STREAM = (4 << 9);
            private const uint ALG_TYPE_BLOCK = (3 << 9);
            private const uint ALG_SID_DES = 1;
            private const uint ALG_SID_RC4 = 1;
            private const uint ALG_SID_RC2 = 2;
            private const uint ALG_SID_MD5 = 3;

            // general definitions
            public const uint CRYPT_VERIFYCONTEXT = 0xF0000000;
            public const uint KP_IV = 1;
            public const string MS_DEF_PROV = "Microsoft Base Cryptographic Provider v1.0";
            public const string MS_ENHANCED_PROV = "Microsoft Enhanced Cryptographic Provider v1.0";
            public const uint PROV_RSA_FULL = 1;
            public const uint CRYPT_EXPORTABLE = 0x1;
            public const uint CRYPT_KEYLENGTH128 = 0x00800000;

            // Algorithms
            public static readonly uint CALG_MD5 = ALG_CLASS_HASH | ALG_TYPE_ANY | ALG_SID_MD5;
            public static readonly uint CALG_DES = ALG_CLASS_DATA_ENCRYPT | ALG_TYPE_BLOCK | ALG_SID_DES;
            public static readonly uint CALG_RC2 = ALG_CLASS_DATA_ENCRYPT | ALG_TYPE_BLOCK | ALG_SID_RC2;
            public static readonly uint CALG_RC4 = ALG_CLASS_DATA_ENCRYPT | ALG_TYPE_STREAM | ALG_SID_RC4;

            // CryptoAPI functions
            const string CryptDll = "advapi32.dll";
            [DllImport(CryptDll, CharSet = CharSet.Auto, SetLastError = true)]
            public static extern bool CryptAcquireContext(ref IntPtr hProv, string pszContainer, string pszProvider, uint dwProvType, uint dwFlags);
            [DllImport(CryptDll)]
            public static extern bool CryptReleaseContext(IntPtr hProv, uint dwFlags);
            [DllImport(CryptDll)]
            public static extern bool CryptDeriveKey(IntPtr hProv, uint Algid, IntPtr hBaseData, uint dwFlags, ref IntPtr phKey);
            [DllImport(CryptDll)]
            public static extern bool CryptCreateHash(IntPtr hProv, uint Algid, IntPtr hKey, uint dwFlags, ref IntPtr phHash);
            [DllImport(CryptDll)]
            public static extern bool CryptHashData(IntPtr hHash, byte[] pbData, uint dwDataLen, uint dwFlags);
            [DllImport(CryptDll)]
            public static extern bool CryptEncrypt(IntPtr hKey, IntPtr hHash, bool Final, uint dwFlags, byte[] pbData, ref uint pdwDataLen, uint dwBufLen);
            [DllImport(CryptDll)]
            public static extern bool CryptDecrypt(IntPtr hKey, IntPtr hHash, bool Final, uint dwFlags, byte[] pbData, ref uint pdwDataLen);
            [DllImport(CryptDll)]
            public static extern bool CryptDestroyHash(IntPtr hHash);
            [DllImport(CryptDll)]
            public static extern bool CryptDestroyKey(IntPtr hKey);
            [DllImport(CryptDll)]
            public static extern bool CryptSetKeyParam(IntPtr hKey, uint dwParam, byte[] pbData, uint dwFlags);
            [DllImport(CryptDll)]
            public static extern bool CryptGenRandom(IntPtr hProv, uint dwLen, byte[] pbData);

            // error handling methods
            const string KernelDll = "kernel32.dll";
            [DllImport(KernelDll)]
            public static extern uint GetLastError();

            public const uint FORMAT_MESSAGE_FROM_SYSTEM = 0x00001000;
            [DllImport(KernelDll)]
            public static extern uint FormatMessage(uint dwFlags, string lpSource, uint dwMessageId,
                                    uint dwLanguageId, StringBuilder lpBuffer, uint nSize, string[] Arguments);
        }

        /// <summary>
        /// Provider context shared by SetupCryptionClient and Decrypt; IntPtr.Zero means no context
        /// is held.
        /// </summary>
        private IntPtr hProv = IntPtr.Zero;
        /// <summary>
        /// Stays null until SetKey runs, so Decrypt needs SetKey called first.
        /// </summary>
        private byte[] localKey = null;    //用于解密

        public Crypto()
        {
        }

        public void SetKey(byte[] key)
        {
            // Keeps a private copy, so later changes to the caller's array do not alter the stored
            // secret.
            localKey = new byte[key.Length];
            Buffer.BlockCopy(key, 0, localKey, 0, key.Length);
        }

        //加密
        public byte[] Encrypt(string passphrase, byte[] data)
        {
            // Acquires the field context, which this method leaves open for a later Decrypt; the
            // encryption itself uses the local context declared below, released in finally.
            SetupCryptionClient();

            byte[] buffer = null;

            IntPtr hProv = IntPtr.Zero;
            IntPtr hCryptKey = IntPtr.Zero;

            try
            {
                if (!WinApi.CryptAcquireContext(ref hProv, null, WinApi.MS_ENHANCED_PROV, WinApi.PROV_RSA_FULL, CRYPT_VERIFYCONTEXT))
                {
                    Failed("CryptAcquireContext");
                }

                hCryptKey = GetCryptoKey(hProv, passphrase);

                // The first CryptEncrypt call passes a null buffer, so CryptoAPI only writes the
                // required output size into dataLen; for the RC4 stream cipher this equals the
                // input length.
                uint dataLen = (uint)data.Length;
                uint bufferLen = (uint)data.Length;
                if (!WinApi.CryptEncrypt(hCryptKey, IntPtr.Zero, true, 0, null, ref dataLen, bufferLen))
                {
                    Failed("CryptEncrypt");
                }

                // Allocates the reported size and copies the plaintext in; dataLen is reset
                // because the sizing call overwrote it, and the second call then encrypts in
                // place.
                buffer = new byte[dataLen];
                Buffer.BlockCopy(data, 0, buffer, 0, data.Length);

                dataLen = (uint)data.Length;
                bufferLen = (uint)buffer.Length;
                if (!WinApi.CryptEncrypt(hCryptKey, IntPtr.Zero, true, 0, buffer, ref dataLen, bufferLen))
                {
                    Failed("CryptEncrypt");
                }
            }
            finally
            {
                // The key is destroyed before the context that created it is released, and each
                // handle is freed even when Failed has thrown.
                if (hCryptKey != IntPtr.Zero)
                {
                    WinApi.CryptDestroyKey(hCryptKey);
                }
                if (hProv != IntPtr.Zero)
                {
                    WinApi.CryptReleaseContext(hProv, 0);
                }

            }
            return buffer;
        }

        /// <summary>
        /// Acquires the field context only when none is held, so repeated calls reuse it. A failed
        /// acquire throws from Failed rather than returning, and the method returns true whenever a
        /// handle is held.
        /// </summary>
        public bool SetupCryptionClient()
        {
            if (hProv == IntPtr.Zero)
            {
                if (!WinApi.CryptAcquireContext(ref hProv, null, WinApi.MS_ENHANCED_PROV, WinApi.PROV_RSA_FULL, CRYPT_VERIFYCONTEXT))
                {
                    Failed("CryptAcquireContext");
                }
            }
            if (hProv == IntPtr.Zero)
            {
                if (!WinApi.CryptAcquireContext(ref hProv, null, WinApi.MS_ENHANCED_PROV, WinApi.PROV_RSA_FULL, CRYPT_VERIFYCONTEXT))
                {
                    Failed("CryptAcquireContext(4)");                    
                    return false;
                }
            }
            if (hProv != IntPtr.Zero)
                return true;
            else
                return false;
        }


        public bool Decrypt(byte[] data)
        {
            SetupCryptionClient();

            // Decrypts a copy, so data is left unchanged whenever any step fails.
            byte[] buffer = (data.Clone()) as byte[];

            IntPtr hCryptKey = IntPtr.Zero;
            IntPtr hHash = IntPtr.Zero;
            bool bRet = false;
            try
            {
                uint bufferLen = (uint)buffer.Length;

                // Mirrors GetCryptoKey (MD5 hash, then an RC4 key with flag 1) but hashes the raw
                // SetKey bytes. Output therefore matches Encrypt's input only when those bytes
                // equal the passphrase's ASCII bytes.
                if (WinApi.CryptCreateHash(hProv, WinApi.CALG_MD5, IntPtr.Zero, 0, ref hHash))
                {
                    uint L = (uint)localKey.Length;
                    if (WinApi.CryptHashData(hHash, localKey, L, 0))
                    {
                        if (!WinApi.CryptDeriveKey(hProv, WinApi.CALG_RC4, hHash, 1, ref hCryptKey))
                        {
                            string str = "CALG_RC4 error" + WinApi.GetLastError().ToString();
                            Failed(str);
                            bRet = false;
                        }
                        else
                        {
                            // Final is true and no hash is attached; on success bufferLen comes
                            // back as the plaintext length.
                            if (!WinApi.CryptDecrypt(hCryptKey, IntPtr.Zero, true, 0, buffer, ref bufferLen))
                            {
                                bRet = false;
                            }
                            else
                            {
                                bRet = true;
                            }

                            WinApi.CryptDestroyKey(hCryptKey);
                            hCryptKey = IntPtr.Zero;
                        }

                        WinApi.CryptDestroyHash(hHash);
                    }
                }
                // Copies bufferLen decrypted bytes back over data. A failed hash creation, hashing
                // or decryption returns false, while a failed key derivation throws through
                // Failed.
                if (bRet)
                {
                    Buffer.BlockCopy(buffer, 0, data, 0, (int)bufferLen);
                }

            }
            finally
            {
                if (hCryptKey != IntPtr.Zero)
                {
                    WinApi.CryptDestroyKey(hCryptKey);
                }
                // Releases the field context after every call, whether it succeeded or threw, so
                // the next SetupCryptionClient call must acquire a new one.
                if (hProv != IntPtr.Zero)
                {
                    WinApi.CryptReleaseContext(hProv, 0);
                }
                hProv = IntPtr.Zero;
            }
            return bRet;
        }

        /// <summary>
        /// Hashes the passphrase's ASCII bytes with MD5 and derives an exportable RC4 key (flag 1)
        /// from that hash. Characters outside ASCII encode as '?', so different passphrases can
        /// yield the same key. The hash is destroyed in finally, and the caller owns and must
        /// destroy the returned key.
        /// </summary>
        private static IntPtr GetCryptoKey(IntPtr hProv, string passphrase)
        {
            IntPtr hHash = IntPtr.Zero;
            IntPtr hCryptKey = IntPtr.Zero;

            try
            {
                if (!WinApi.CryptCreateHash(hProv, WinApi.CALG_MD5, IntPtr.Zero, 0, ref hHash))
                {
                    Failed("CryptCreateHash");
                }

                byte[] passbytes = System.Text.Encoding.ASCII.GetBytes(passphrase);
                if (!WinApi.CryptHashData(hHash, passbytes, (uint)passbytes.Length, 0))
                {
                    Failed("CryptHashData");
                }

                if (!WinApi.CryptDeriveKey(hProv, WinApi.CALG_RC4, hHash, 1, ref hCryptKey))
                {
                    Failed("CryptDeriveKey");
                }
            }
            finally
            {
                if (hHash != IntPtr.Zero)
                {
                    WinApi.CryptDestroyHash(hHash);
                }
            }
            return hCryptKey;
        }

        /// <summary>
        /// Reads the last Win32 error and formats its system message into a 500-character buffer,
        /// appending "N/A." if the FormatMessage call itself throws. It always throws a
        /// SystemException, for example "CryptHashData failed." followed by "Last error - 0xff."
        /// when the error value is 255.
        /// </summary>
        private static void Failed(string command)
        {
            uint errVal = WinApi.GetLastError();

            StringBuilder msg = new StringBuilder(500);
            try
            {
                WinApi.FormatMessage(WinApi.FORMAT_MESSAGE_FROM_SYSTEM, null, errVal, 0, msg, 500, null);
            }
            catch
            {
                msg.Append("N/A.");
            }
            throw new SystemException(String.Format("{0} failed.\r\nLast error - 0x{1:x}.\r\nError message - {2}", command, errVal, msg.ToString()));
        }
    }


}
