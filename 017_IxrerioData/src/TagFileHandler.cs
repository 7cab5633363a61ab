/*
 * Reads and writes a small text tag file made of Token=value lines for the version, volume, disk
 * number and a signature. WriteTagFile builds the signature and a date-based file name from the
 * _today value fixed at construction, then writes the four lines in UTF-8. ReadTagFile finds the
 * first XW*.0?? file in a folder and parses the same four tokens back into this object. Set
 * Version, Volume and Disk before calling WriteTagFile, because they go into both the file text
 * and its name.
 */
using System.IO;
using System.Text;
using Core.Sys;

namespace Ixrerio.Data
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class TagFileHandler
	{
    private const string DiskNumberToken = "DiskNo=";
		/// <summary>
		/// Only the first 512 characters are read; a token that lies beyond them counts as missing
		/// and makes ReadTagFile return false.
		/// </summary>
		private const int MaxTagFileSize = 512;
    private const string SignatureToken = "Signature=";
    private const string VersionNumberToken = "VersionNo=";
    private const string VolumeNumberToken = "VolumeNo=";

    /// <summary>
    /// Fixed when the handler is created, so every signature and file name from one instance uses
    /// the same instant.
    /// </summary>
    private readonly XWDateTime _today = new XWDateTime(true);

		private int _versionNo;
		private int _volumeNo;

    private string _filename;
    public int Disk { get; set; }
    public string Signature { get; private set; }

		public int Version
		{
			get
			{
				return _versionNo;
			}
			set
			{
				_versionNo = value;
			}
		}

		public int Volume
		{
			get
			{
				return _volumeNo;
			}
			set
			{
				_volumeNo = value;
			}
		}

		/// <summary>
		/// The signature is "XW", a four-digit year, two digits each for month, day, hour, minute
		/// and second, then the user code. That makes 16 fixed characters plus the code. An empty
		/// code becomes "SUPER", so the signature is 21 characters long.
		/// </summary>
		public void BuildSignature([NotNull] string userCode)
		{
			string userString = userCode;
			if (userString.Length == 0)
			{
				userString = "SUPER"; //$NON-NLS-1$
			}
			Signature = string.Format("XW{0:D4}{1:D2}{2:D2}{3:D2}{4:D2}{5:D2}{6}", //$NON-NLS-1$
				_today.Year, _today.Month, _today.Day, _today.Hour,
				_today.Minute, _today.Second, userString);
		}

    public bool ReadTagFile([NotNull] string path)
    {
        try
        {
            // The pattern accepts only extensions that start with 0, which covers names that
            // BuildFilename makes for Disk values 0 to 99. When several files match, the first
            // entry GetFiles returns is used.
            string[] filePaths = Directory.GetFiles(path, "XW*.0??");
            if (filePaths.Length == 0)
            {
                return false;
            }

            using (var reader = new StreamReader(Path.Combine(path, filePaths[0]), Encoding.UTF8))
            {
                char[] buffer = new char[MaxTagFileSize];
                int retval = reader.Read(buffer, 0, MaxTagFileSize);
                if (retval == 0)
                {
                    return false;
                }

                string contents = new string(buffer, 0, retval);

                // Each token is searched from the start of the text, so the order of the lines
                // does not matter. Every value must end with '\n', so a last line without a
                // newline fails.
                int index = contents.IndexOf(VersionNumberToken);
                if (index == -1)
                {
                    return false;
                }

                int lastindex = contents.IndexOf('\n', index);
                if (lastindex == -1)
                {
                    return false;
                }

                index = index + VersionNumberToken.Length;
                int temp;
                // TryParse accepts surrounding whitespace such as a trailing '\r'. Values parsed
                // before a later failure stay in place, so a false result can leave the object
                // partly updated.
                if (int.TryParse(contents.Substring(index, lastindex - index), out temp))
                {
                    _versionNo = temp;
                }
                else
                {
                    return false;
                }

                index = contents.IndexOf(VolumeNumberToken);
                if (index == -1)
                {
                    return false;
                }

                lastindex = contents.IndexOf('\n', index);
                if (lastindex == -1)
                {
                    return false;
                }

                index = index + VolumeNumberToken.Length;
                if (int.TryParse(contents.Substring(index, lastindex - index), out temp))
                {
                    _volumeNo = temp;
                }
                else
                {
                    return false;
                }

                index = contents.IndexOf(DiskNumberToken);
                if (index == -1)
                {
                    return false;
                }

                lastindex = contents.IndexOf('\n', index);
                if (lastindex == -1)
                {
                    return false;
                }

                index = index + DiskNumberToken.Length;
                if (int.TryParse(contents.Substring(index, lastindex - index), out temp))
                {
                    Disk = temp;
                }
                else
                {
                    return false;
                }

                index = contents.IndexOf(SignatureToken);
                if (index == -1)
                {
                    return false;
                }

                lastindex = contents.IndexOf('\n', index);
                if (lastindex == -1)
                {
                    return false;
                }

                index = index + SignatureToken.Length;
                // The signature is taken as it stands, so a '\r' before the newline stays part of
                // it.
                Signature = contents.Substring(index, lastindex - index);

                return true;
            }
        }
        catch
        {
            // Any exception, such as a missing directory or an unreadable file, is reported as
            // false.
            return false;
        }
    }

		/// <summary>
		/// Example: with Version 3, Volume 1 and Disk 2 and an empty user code, the four lines are
		/// 12, 11, 9 and 32 characters long, so the method returns 64.
		/// </summary>
		public int WriteTagFile([NotNull] string path, [NotNull] string userCode)
		{
			this.BuildSignature(userCode);
			this.BuildFilename();

			string tagFileSignature = string.Format(
				"{0}{1}\n" +
				"{2}{3}\n" +
				"{4}{5}\n" +
				"{6}{7}\n", 
				VersionNumberToken, _versionNo,
				VolumeNumberToken, _volumeNo,
				DiskNumberToken, this.Disk,
				SignatureToken, Signature);

			string file = Path.Combine(path, _filename);
			// Passing false for append replaces any existing file with the same name. Writing with
			// Encoding.UTF8 adds a preamble, which the UTF-8 reader in ReadTagFile consumes.
			using (var sw = new StreamWriter(file, false, Encoding.UTF8))
			{
				sw.Write(tagFileSignature);
			}
			// Returns the number of characters in the text, not the number of bytes written, and
			// does not count the preamble.
			return tagFileSignature.Length;
		}

		/// <summary>
		/// The name is "XW" followed by two digits each for month, day and year modulo 100, then
		/// the disk number padded to three digits as the extension. For example, Disk 7 gives
		/// ".007".
		/// </summary>
		private void BuildFilename()
		{
			_filename = string.Format("XW{0:D2}{1:D2}{2:D2}.{3:D3}", //$NON-NLS-1$
				_today.Month, _today.Day, _today.Year % 100, this.Disk);
		}
	}
}
