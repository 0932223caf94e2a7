/*
 * Computes SHA-1 and HMAC-SHA1 digests by hand over arrays of 32-bit big-endian words, and makes
 * random eight-character passwords. Text enters through str2binb, which packs the low chrsz bits
 * of each character into words. core_sha1 pads and hashes those words, and core_hmac_sha1 calls it
 * twice around XOR-ed key blocks. binb2hex, binb2b64 or binb2str then turn the five result words
 * back into text. The static fields are settings shared by every conversion and every bit-length
 * calculation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace FentaNia.Utils
{
    public static class CoreFunctions
    {
        private static int hexcase = 0;
        private static string b64pad = "";
        /// <summary>
        /// Bits per character. str2binb, binb2str and every length argument such as s.Length *
        /// chrsz use it, so "abc" is hashed as 24 bits.
        /// </summary>
        private static int chrsz = 8;

        public static string hex_sha1(string password)
        {
            return binb2hex(core_sha1(str2binb(password), password.Length * chrsz));
        }

        private static string b64_sha1(string s)
        {
            return binb2b64(core_sha1(str2binb(s), s.Length * chrsz));
        }

        private static string str_sha1(string s)
        {
            return binb2str(core_sha1(str2binb(s), s.Length * chrsz));
        }

        private static string hex_hmac_sha1(string key, string data)
        {
            return binb2hex(core_hmac_sha1(key, data));
        }

        private static string b64_hmac_sha1(string key, string data)
        {
            return binb2b64(core_hmac_sha1(key, data));
        }

        private static string str_hmac_sha1(string key, string data)
        {
            return binb2str(core_hmac_sha1(key, data));
        }

        /*
        * Perform a simple self-test to see if the VM is working
        */
        private static bool sha1_vm_test()
        {
            return hex_sha1("abc") == "a9993e364706816aba3e25717850c26c9cd0d89d";
        }

        /*
        * Calculate the SHA-1 of an array of big-endian words, and a bit length
        */
        private static int[] core_sha1(int[] x, int len)
        {
            // + binds tighter than >>, so this reads (len + 64) >> 9. It counts the message plus
            // 64 bits for the marker and the length in whole 512-bit blocks of 16 words, plus one
            // more block. For len 24 it gives 16 words; for len 448 it gives 32.
            int blocks = ((len + 64 >> 9) << 4) + 16;
            // Array.Resize rebinds only the local x; when x is already long enough, the padding
            // below writes into the caller's array.
            if (x.Length < blocks) Array.Resize(ref x, blocks);

            /* append padding */
            x[len >> 5] |= 0x80 << (24 - len % 32);
            // Word 15 of the last block gets the bit length; for len 24 the line above puts 0x80
            // in word 0, just after the three character bytes.
            x[((len + 64 >> 9) << 4) + 15] = len;

            int[] w = new int[80];
            int a = 1732584193;
            int b = -271733879;
            int c = -1732584194;
            int d = 271733878;
            int e = -1009589776;

            for (int i = 0; i < x.Length; i += 16)
            {
                int olda = a;
                int oldb = b;
                int oldc = c;
                int oldd = d;
                int olde = e;

                for (int j = 0; j < 80; j++)
                {
                    // The first 16 schedule words are the block itself; each later word is the XOR
                    // of the words 3, 8, 14 and 16 places back, rotated left by one.
                    if (j < 16)
                        w[j] = x[i + j];
                    else
                        w[j] = rol(w[j - 3] ^ w[j - 8] ^ w[j - 14] ^ w[j - 16], 1);
                    int t = safe_add(safe_add(rol(a, 5), sha1_ft(j, b, c, d)),
                                     safe_add(safe_add(e, w[j]), sha1_kt(j)));
                    // The registers shift down one place, with b rotated by 30. Each assignment
                    // reads a register that the earlier lines have not yet overwritten, so this
                    // order must stay.
                    e = d;
                    d = c;
                    c = rol(b, 30);
                    b = a;
                    a = t;
                }

                a = safe_add(a, olda);
                b = safe_add(b, oldb);
                c = safe_add(c, oldc);
                d = safe_add(d, oldd);
                e = safe_add(e, olde);
            }

            return new int[] { a, b, c, d, e };

        }

        /*
            * Perform the appropriate triplet combination function for the current
            * iteration
            */
        private static int sha1_ft(int t, int b, int c, int d)
        {
            if (t < 20) return (b & c) | ((~b) & d);
            if (t < 40) return (b ^ c) ^ d;
            if (t < 60) return (b & c) | (b & d) | (c & d);
            return (b ^ c) ^ d;
        }

        /*
         * Determine the appropriate additive constant for the current iteration
         */
        private static int sha1_kt(int t)
        {
            return (t < 20) ? 1518500249 : (t < 40) ? 1859775393 :
                   (t < 60) ? -1894007588 : -899497514;
        }

        /*
         * Calculate the HMAC-SHA1 of a key and some data
         */
        private static int[] core_hmac_sha1(String key, String data)
        {
            int[] bkey = str2binb(key);
            // str2binb gives more than 16 words only for keys longer than 64 characters; such keys
            // are replaced by their five-word SHA-1 and then zero-padded to one block.
            if (bkey.Length > 16) bkey = core_sha1(bkey, key.Length * chrsz);
            if (bkey.Length < 16) Array.Resize(ref bkey, 16);

            int[] ipad = new int[16];
            int[] opad = new int[16];
            for (int i = 0; i < 16; i++)
            {
                ipad[i] = bkey[i] ^ 0x36363636;
                opad[i] = bkey[i] ^ 0x5C5C5C5C;
            }

            // ipad is exactly one 16-word block, so the data starts on a block boundary and the
            // bit length is 512 plus the data's bits. The outer hash below likewise covers 512 +
            // 160 bits.
            int[] hash = core_sha1(ConcatArrays<int>(ipad, str2binb(data)), 512 + data.Length * chrsz);
            return core_sha1(ConcatArrays<int>(opad, hash), 512 + 160);
        }

        /*
         * Add integers, wrapping at 2^32. This uses 16-bit operations internally.
         */
        private static int safe_add(int x, int y)
        {
            // The low halves are added first, so a carry from them sits in bit 16 of lsw. For x =
            // -1 and y = 1, lsw is 0x10000, msw is -1 + 0 + 1 = 0, and the result is 0.
            int lsw = (x & 0xFFFF) + (y & 0xFFFF);
            int msw = (x >> 16) + (y >> 16) + (lsw >> 16);
            return (msw << 16) | (lsw & 0xFFFF);
        }

        /*
         * Bitwise rotate a 32-bit number to the left.
         */
        private static int rol(int num, int cnt)
        {
            // The unsigned shift stops the sign bit from filling the wrapped-in bits; every call
            // here passes 1, 5 or 30.
            return (num << cnt) | ((int)((uint)num >> (32 - cnt)));
        }

        /*
        * Convert a string to an array of big-endian words
        * If chrsz is ASCII, characters >255 have their hi-byte silently ignored.
        */
        private static int[] str2binb(string str)
        {
            int[] bin = new int[Math.Max(16, (str.Length * chrsz + 31) >> 5)];
            int mask = (1 << chrsz) - 1; /* Bitmask */
            for (int i = 0; i < str.Length * chrsz; i += chrsz)
            {
                // Bit offset i picks word i >> 5 and a shift that places earlier characters in
                // higher bytes; "abc" makes word 0 equal to 0x61626300.
                bin[i >> 5] |= (str[i / chrsz] & mask) << (32 - chrsz - i % 32);
            }
            return bin;
        }

        /*
         * Convert an array of big-endian words to a string
         */
        private static string binb2str(int[] bin)
        {
            string str = "";
            int mask = (1 << chrsz) - 1;
            for (int i = 0; i < bin.Length * 32; i += chrsz)
            {
                str += new string(((char)(((uint)bin[i >> 5] >> (32 - chrsz - i % 32)) & mask)), 1);
            }

            return str;
        }

        /*
         * Convert an array of big-endian words to a hex string.
         */
        private static string binb2hex(int[] binarray)
        {
            String hex_tab = hexcase == 1 ? "0123456789ABCDEF" : "0123456789abcdef";
            string str = "";
            for (int i = 0; i < binarray.Length * 4; i++)
            {
                // For byte i, word i >> 2 is shifted so that byte 3 - i % 4 sits lowest; b1 is its
                // high nibble and b2 its low one. Masking with 0xF keeps negative words correct,
                // and five words give 40 digits.
                int b1 = (binarray[i >> 2] >> ((3 - i % 4) * 8 + 4)) & 0xF;
                int b2 = (binarray[i >> 2] >> ((3 - i % 4) * 8)) & 0xF;
                str += hex_tab[b1] + "" + hex_tab[b2];
            }

            return str;
        }

        /*
         * Convert an array of big-endian words to a base-64 string
         */
        private static string binb2b64(int[] binarray)
        {
            String tab = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";
            string str = "";
            for (int i = 0; i < binarray.Length * 4; i += 3)
            {
                int triplet = (((binarray[i >> 2] >> 8 * (3 - i % 4)) & 0xFF) << 16)
                         | (((binarray[(i + 1) >> 2] >> 8 * (3 - (i + 1) % 4)) & 0xFF) << 8)
                         | ((binarray[(i + 2) >> 2] >> 8 * (3 - (i + 2) % 4)) & 0xFF);
                for (int j = 0; j < 4; j++)
                {
                    if (i * 8 + j * 6 > binarray.Length * 32) { str += b64pad; }
                    else str += tab[(triplet >> 6 * (3 - j)) & 0x3F] + "";
                }
            }
            return str;
        }

        public static T[] ConcatArrays<T>(params T[][] list)
        {
            // The result is sized to the total length, then each array is copied in argument order
            // at a running offset.
            var result = new T[list.Sum(a => a.Length)];
            int offset = 0;
            for (int x = 0; x < list.Length; x++)
            {
                list[x].CopyTo(result, offset);
                offset += list[x].Length;
            }
            return result;
        }

        public static string RandomPassword()
        {
            // There are 32 characters, so byte % 32 gives each one the same chance over the 256
            // byte values; byte 200 gives index 8, 'I'.
            string pattern = "ABCDEFGHIJKLMNOPRSTUWZ0123456789";

            string RandomSequence = "";

            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                byte[] buffer = new byte[1];

                for (int counter = 0; counter < 8; counter++)
                {
                    random.GetBytes(buffer);
                    int TrueRandomNumber = buffer[0] % pattern.Length;

                    RandomSequence = RandomSequence + pattern[TrueRandomNumber];
                }
            }

            return RandomSequence;
        }
    }
}
