using System;
using System.Collections.Specialized;
using System.IO.Compression;
using System.Text;

namespace Jalterel.Core.Report
{
    /// <summary>
    /// This is like a StringCollection, but the data is stored in an array that can be serialized,
    /// and performance is a secondary concern.  I want to minimizize the serialized size of the
    /// text geometry. Compressing the various strings into a single array instead of using as separate
    /// strings helps and it's pretty easy.
    /// </summary>
    public class CompressedStringSet
    {
        private byte[] _array;

        /// <summary>
        /// Normal constructor
        /// </summary>
        public CompressedStringSet() { }

        public CompressedStringSet(CompressedStringSet peer)
        {
            if (peer._array != null)
                _array = (byte[])peer._array.Clone();
        }

        /// <summary>
        /// Stores a string in position n. If there isn't anything in position n (or n-1, all the way back to 0), they get filled
        /// in with empty strings. You can't set a null string.  Overwrites what was previously in the nth position. This could
        /// result in reallocation of the array, in an effort to save space this implementation is O(n).
        /// 
        /// If you pass it an empty string, and there was no string at n, this trivially does nothing. If you clear out a string
        /// in the middle of the compressed set, the array doesn't get smaller.
        /// </summary>
        /// <param name="n"></param>
        /// <param name="str"></param>
        public void SetString(int n, string str)
        {
            // Any exception is swallowed, so a failed set leaves the previous array unchanged and
            // reports nothing to the caller.
            try
            {
                byte[] sbuff;
                int newSLen;

                //set things up for string of length 0
                if (str != null)
                {
                    sbuff = System.Text.Encoding.UTF8.GetBytes(str);
                    newSLen = sbuff.Length;
                }
                else
                {
                    // A null string is stored like an empty one, with a length of 0.
                    sbuff = null;
                    newSLen = 0;
                }

                //Data tracking variables
                int newArrayLen = 0;
                int modStart = 0;
                int partialTailStart = -1;

                //Array tracking variables
                int oldArrayLen;
                int currStrIdx = 0;

                //String length variable
                int oldSLen;

                //Get the lengths of the strings stored in the array
                //Calculate the size the array needs to be to fit this string
                if (_array == null)
                {
                    oldArrayLen = 0;							//Since there is no array, this will cause the next part to be skipped
                }
                else
                {
                    oldArrayLen = _array.Length;				//From here on, this variable will be used for the old array length
                    int currArrayIdx = 0;

                    while (currArrayIdx < oldArrayLen)			//If the current position is < the length of the array, there's more data (could be a string)
                    {
                        //Get the lengths of the string from the array data
                        oldSLen = 256 * _array[currArrayIdx] + _array[currArrayIdx + 1];

                        //Are you replacing or adding?
                        if (currStrIdx == n)				//If the current string is n, the nth string was found
                        {
                            // An equal byte length is overwritten in place with no reallocation.
                            if (oldSLen == newSLen)			//If the old string length and the new string length are the same, just replace!
                            {
                                for (int j = 0; j < newSLen; ++j)
                                {
                                    _array[currArrayIdx + 2 + j] = sbuff[j];
                                }
                                return;
                            }

                            //Alter our tracking variables
                            newArrayLen += newSLen + 2;
                            modStart = currArrayIdx;
                            partialTailStart = currArrayIdx + oldSLen + 2;
                        }
                        else
                        {
                            newArrayLen += oldSLen + 2;
                        }

                        currArrayIdx += oldSLen + 2;
                        ++currStrIdx;
                    }
                }

                //Check to see if we're adding the last string (a null string, no less!)
                if (currStrIdx <= n)
                {
                    // Setting an empty string past the end returns early, so nothing is added and
                    // no padding entries are created.
                    if (newSLen == 0)
                    {
                        //Do nothing
                        return;
                    }
                    else
                    {
                        // Gap entries before n take 2 bytes each. For example, 3 stored strings
                        // and n = 5 add 2 gaps plus the new entry: (5-3+1)*2 + newSLen bytes.
                        newArrayLen += (n - currStrIdx + 1) * 2 + newSLen;
                        modStart = oldArrayLen; //This is the end of the array since the string doesn't already exist
                    }
                }


                //Create the new array
                byte[] newArray = new byte[newArrayLen];

                //Put the string at position n in the new location.  Copy all the strings before position n, setting lengths
                //to 0 (null) as needed
                for (int currString = 0; currString < modStart; ++currString)
                {
                    newArray[currString] = _array[currString];
                }

                int currNewArrayIndex = modStart;

                while (currStrIdx < n)
                {
                    //In this case we need to fill in the length as 0 since we have gaps in the string array before we
                    //get to where we have to store the string.
                    newArray[currNewArrayIndex] = 0;
                    newArray[currNewArrayIndex + 1] = 0;
                    ++currStrIdx;
                    currNewArrayIndex += 2;
                }

                //Copy in length of string at n
                newArray[currNewArrayIndex] = (byte)(newSLen / 256);

                //Copy in the length of string at n
                newArray[currNewArrayIndex + 1] = (byte)(newSLen % 256);


                //Copy in the string
                for (int j = 0; j < newSLen; ++j)
                {
                    newArray[currNewArrayIndex + 2 + j] = sbuff[j];
                }

                //If we were replacing something already in the array, copy it
                if (partialTailStart != -1)
                {
                    //Copy in the partial tail (not the whole string from the old array, but all the data
                    //in the old array past the nth string.

                    int ti = currNewArrayIndex + 2 + newSLen;				//Set the index to the new array index plus length of new string
                    for (int j = partialTailStart; j < oldArrayLen; ++j)	//j should iterate from the start of the old tail to the end of the old array
                    {
                        newArray[ti + j - partialTailStart] = _array[j];	//Copy data from the old tail to the new array starting at the nth string
                    }
                }


                //Now set the new array
                _array = newArray;
            }
            catch (Exception e)
            {
                e.GetType();
            }
        }

        /// <summary>
        /// Returns the string in position n, of the empty string "" if there is no data stored
        /// </summary>
        /// <returns></returns>
        public string GetString(int n)
        {
            // Both a missing array and an index past the stored entries return an empty string.
            if (_array == null)
            {
                return "";
            }

            int len = _array.Length;
            int sLen;

            int currString = 0;
            for (int i = 0; i < n; ++i)
            {
                sLen = 256 * _array[currString] + _array[currString + 1];
                currString += sLen + 2;

                // The stop check happens only after a skip, so an index exactly one past the last
                // entry returns "" instead of reading beyond the array.
                if (currString >= len)
                {
                    return "";
                }
            }

            //get the lengths of the string
            sLen = 256 * _array[currString] + _array[currString + 1];

            //now convert the bytes to a string
            return System.Text.Encoding.UTF8.GetString(_array, currString + 2, sLen);
        }
    }
}
