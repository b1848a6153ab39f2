/*
 * Splits a byte array into consecutive chunks of at most bufferLength bytes. It yields them
 * lazily: a new array for each full chunk, then a shorter final array for any remainder.
 */
using System;
using System.Collections.Generic;

namespace AppToolsV3.Helpers.Extensions
{
    public static class ArrayExtensions
    {
        public static IEnumerable<byte[]> Split(this byte[] array, int bufferLength)
        {
            // An array no longer than one chunk is yielded as the same instance, not copied.
            if (array.Length <= bufferLength)
            {
                yield return array;
                yield break;
            }
                
            var arrayLength = array.Length;
            var i = 0;
            // For 10 bytes with length 4, chunks start at 0 and 4, the loop stops at i=2 because
            // 10 > 12 fails, and the last 2 bytes form the remainder.
            while (arrayLength > (i+1) * bufferLength)
            {
                var arr = new byte[bufferLength];
                Array.Copy(array, i * bufferLength, arr, 0, bufferLength);
                yield return arr;
                i++;
            }

            var additionalLength = arrayLength - i * bufferLength;
            if (additionalLength <= 0) 
                yield break;
            
            var add = new byte[additionalLength];
            Array.Copy(array, i * bufferLength, add, 0, additionalLength);
            yield return add;
        }
    }
}
