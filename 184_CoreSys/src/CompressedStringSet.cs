using System;

namespace Core.Sys
{
	/// <summary>
	/// Stores a set of strings in a single buffer, each prefixed by its two byte length.
	/// </summary>
	public class CompressedStringSet
	{
		private byte[] _array;

		public CompressedStringSet()
		{
		}

		public CompressedStringSet([NotNull] CompressedStringSet peer)
		{
			if (peer._array != null)
				_array = (byte[])peer._array.Clone();
		}

		public void SetString(int n, string str)
		{
      try
      {
        byte[] buffer;
        int strLen;
        if (str != null)
        {
          // Notice: we encode with the UTF8 Encoding.
          // If the str contains any non-ASCII characters, then the strLen will no longer
          // represent the number of characters, but rather the number of bytes.
          buffer = System.Text.Encoding.UTF8.GetBytes(str);
          strLen = buffer.Length;
        }
        else
        {
          buffer = null;
          strLen = 0;
        }

				int newBufLen = 0;
				int index = 0;
				int nextIndex = -1;
				int len;
				int item = 0;
				int bufLen;
				if (_array == null)
					bufLen = 0;
				else
				{
					bufLen = _array.Length;
					int pos = 0;
					while (pos < bufLen)
					{
						len = 256 * _array[pos] + _array[pos+1];
						if (item == n)
						{
							if (len == strLen)
							{
								for (int j = 0; j < strLen; ++j)
									_array[pos + 2 + j] = buffer[j];
								return;
							}
							else
							{
								newBufLen += strLen + 2;
								index = pos;
								nextIndex = pos + len + 2;
							}
						}
						else
							newBufLen += len + 2;
						pos += len + 2;
						++item;
					}
				}

				if (item <= n)
				{
					// Either the set is empty or we have to add a *new* item with
					// blank strings in order
					// Either way, we don't need to do anything if strLen==0
					if (strLen == 0)
						return;
					newBufLen += 2*(n-item+1) + strLen;
					index = bufLen;
				}

				byte[] newArray = new byte[newBufLen];
				for (int j = 0; j < index; ++j)
					newArray[j] = _array[j];
				while (item < n)
				{
					newArray[index] = 0;
					newArray[index+1] = 0;
					++item;
					index += 2;
				}
				newArray[index] = checked((byte)(strLen / 256));
				newArray[index+1] = (byte)(strLen % 256);
				for (int j = 0; j < strLen; ++j)
					newArray[index + 2 + j] = buffer[j];

				if (nextIndex != -1)
				{
					int start = index + strLen + 2;
					for (int j = nextIndex; j < bufLen; ++j)
						newArray[start + j - nextIndex] = _array[j];
				}

				_array = newArray;
      }
      catch (Exception e)
      {
				e.GetType();
      }
		}

    /// <summary>
    /// Returns a string with the nth character string in the set.
    /// </summary>
    /// <param name="n"></param>
    /// <returns></returns>
		public string GetString(int n)
		{
			if (_array == null) return "";
			
			int bufLen = _array.Length;
			int len;
			int i = 0;
			for (int j=0; j<n; ++j)
			{
				len = 256 * _array[i] + _array[i+1];
				i += len + 2;
				if (i >= bufLen)
					return "";
			}
			len = 256 * _array[i] + _array[i+1];

      return System.Text.Encoding.UTF8.GetString(_array, i + 2, len);
		}

	}
}
