/*
 * Rewrites the start of a file buffer in place: each byte at absolute file offset n has the low
 * byte of key character n mod key length added to it, modulo 256, and offsets at or past
 * ENCODE_OFFSET are left unchanged.
 */
using UnityEngine;
using System;

public class FileDecoder
{
    
    
    private const string PWD="public static var WEB_PATH:String";

    private static char[] pwd_char_array;    

    public const int ENCODE_OFFSET = 1908;
    //最后的文件开头限制长度

    public static void Decode(byte[] bytes, long startIndex, int size)
    {        
        for (int i = 0; i < size; i++)
        {
            // Example: a chunk with startIndex 1900 and size 20 has only its first 8 bytes
            // changed, and a chunk starting at 1908 or later is not changed.
            if (startIndex + i >= ENCODE_OFFSET)
            {
                break;
            }
            int encodePwd = bytes[i] + GetPasswordByte(startIndex+i);
            encodePwd &= 0xff;
            bytes[i] = (byte)encodePwd;
        }
    }

    public static int GetPasswordByte(long index)
    {        
        if (pwd_char_array == null)
        {
            pwd_char_array = PWD.ToCharArray();
        }

        index %= pwd_char_array.Length;
        int pw = pwd_char_array[index];
        pw &= 0xff;
        return pw;
    }
}
