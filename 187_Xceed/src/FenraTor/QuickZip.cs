using System;
using System.IO;
using Xceed.FileSystem;
using FenraTor;
using Compression = Xceed.Compression;

namespace FenraTor
{
	/// <summary>
	/// Stores information about a zipped file (a file in a zip file).
	/// </summary>
	public class QuickZipItem
	{
		/// <summary>
		/// Gets the name of the file, not including the folder path.
		/// </summary>
		public string Name
		{
			get
			{
				return m_zippedFile.Name;
			}
		}

		/// <summary>
		/// Gets the full path of the file within the zip file.
		/// </summary>
		public string FullName
		{
			get
			{
				return m_zippedFile.FullName;
			}
		}

		/// <summary>
		/// Gets the attributes of the file.
		/// </summary>
		public FileAttributes Attributes
		{
			get
			{
				return m_zippedFile.Attributes;
			}
		}

		/// <summary>
		/// Gets the last modification date and time of the file.
		/// </summary>
		public DateTime LastWriteDateTime
		{
			get
			{
				return m_zippedFile.LastWriteDateTime;
			}
		}

		/// <summary>
		/// Gets the last access date and time of the file.
		/// </summary>
		public DateTime LastAccessDateTime
		{
			get
			{
				return m_zippedFile.LastAccessDateTime;
			}
		}

		/// <summary>
		/// Gets the creation date and time of the file.
		/// </summary>
		public DateTime CreationDateTime
		{
			get
			{
				return m_zippedFile.CreationDateTime;
			}
		}

		/// <summary>
		/// Gets the decompressed file size.
		/// </summary>
		public long Size
		{
			get
			{
				return m_zippedFile.Size;
			}
		}

		/// <summary>
		/// Gets the compressed file size.
		/// </summary>
		public long CompressedSize
		{
			get
			{
				return m_zippedFile.CompressedSize;
			}
		}

		/// <summary>
		/// Gets the compression ratio (from 0 to 100, where 0 means that the
		/// file is not compressed at all and 100 means that it compressed to
		/// nothing).
		/// </summary>
		public byte CompressionRatio
		{
			get
			{
				// A zero Size would divide by zero below. A CompressedSize at or above Size
				// (stored or expanded data) would give a negative ratio. Both report 0.
				if( ( this.Size == 0 ) ||
					( this.CompressedSize >= this.Size ) )
				{
					return 0;
				}

				// Integer percentage, truncated. For example, Size 1000 and CompressedSize 250
				// give (750 * 100) / 1000 = 75. Past the guard above, the result stays between 0
				// and 99, so the checked cast to byte does not overflow.
				return ( checked( (byte)	( ( ( this.Size - this.CompressedSize ) * 100 )
											/ this.Size ) ) );
			}
		}

		/// <summary>
		/// Gets the CRC-32 value of the file.
		/// </summary>
		public int Crc32
		{
			get
			{
				return m_zippedFile.Crc32;
			}
		}

		/// <summary>
		/// Gets the compression method of the file.
		/// </summary>
		public Compression.CompressionMethod CompressionMethod
		{
			get
			{
				return m_zippedFile.CompressionMethod;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the file is protected by a password.
		/// </summary>
		public bool Encrypted
		{
			get
			{
				return m_zippedFile.Encrypted;
			}
		}

		/// <summary>
		/// Gets a comment about the file.
		/// </summary>
		public string Comment
		{
			get
			{
				return m_zippedFile.Comment;
			}
		}

		// Internal constructor.
		//
		internal QuickZipItem( ZippedFile zippedFile )
		{
			// Every property dereferences m_zippedFile, so a null is refused here rather than on
			// first access.
			if( zippedFile == null )
			{
				throw new ArgumentNullException( "zippedFile" );
			}

			m_zippedFile = zippedFile;
		}

		// Instance variables.
		//
		private ZippedFile m_zippedFile;
	}

	/// <summary>
	/// Provides methods for quickly extracting, compressing and removing files
	/// from zip files.
	/// </summary>
	public class QuickZip
	{
		/// <summary>
		/// Private so the class is used only through its static methods.
		/// </summary>
		private QuickZip()
		{
		}

		/// <summary>
		/// Enumerates the contents of a zip file.
		/// </summary>
		/// <param name="zipFileName">The path and name of the zip file.</param>
		/// <param name="fileMasks">One or more file masks. The file masks can contain
		/// wild cards.</param>
		/// <returns>An array of <see cref="QuickZipItem"/> instances.</returns>
		public static QuickZipItem[] GetZipContents( string zipFileName, params string[] fileMasks )
		{
			try
			{
				if (zipFileName == null)
				{
					throw new ArgumentNullException("zipFileName");
				}
	
				DiskFile file = new DiskFile( zipFileName );
	
				if( file.Exists == false )
				{
					throw new ArgumentException("The zip file must exist.", "zipFileName");
				}
	
				ZipArchive zip = new ZipArchive( file );
				AbstractFile[] files = null;
	
				// Several masks are combined with OrFilter, so a file matching any one of them is
				// listed. With zero or one mask, the array is passed as is. A null fileMasks array
				// throws NullReferenceException here, which is not converted into a
				// QuickZipException.
				if( fileMasks.Length > 1 )
				{
					files = zip.GetFiles( true, new OrFilter( fileMasks ) );
				}
				else
				{
					files = zip.GetFiles( true, fileMasks );
				}
	
				QuickZipItem[] zipContents = new QuickZipItem[ files.Length ];
				int index;
	
				for( index = 0; index < files.Length; index++ )
				{
					// The cast assumes that every file returned by a ZipArchive is a ZippedFile.
					zipContents[ index ] = new QuickZipItem( (ZippedFile) files[ index ] );
				}
	
				return zipContents;
			}
			catch(FileSystemException ex)
			{
				throw new QuickZipException("An error occurred while getting the contents of the zip file.", ex);
			}
		}

		/// <summary>
		/// Zips files or folders into a new or existing zip file.
		/// </summary>
		/// <param name="zipFileName">The path and name of the zip file.</param>
		/// <param name="filesToZip">One or more source files. The "filesToZip"
		/// parameter can contain the source file path and name or it can
		/// end with a general mask (e.g., "C:\Source\*.txt"). If no path is
		/// included (e.g., "*.txt"), the current directory is used.</param>
		/// <remarks>
		/// If the zip file does not exist, it is created.
		/// </remarks>
		/// <exception cref="System.ArgumentNullException">zipFileName or filesToZip is null.</exception>
		/// <exception cref="PathTooLongException">zipFileName is too long.</exception>
		/// <exception cref="ArgumentException">The source folder does not exist.</exception>
		/// <exception cref="QuickZipException">An error occurred while trying to zip the files.</exception>
		public static void Zip( string zipFileName, params string[] filesToZip )
		{
			// An empty password is passed as the default, never null, because the full overload
			// rejects a null password.
			Zip(zipFileName, string.Empty, true, true, true, filesToZip);
		}

		/// <summary>
		/// Zips files or folders into a new or existing zip file.
		/// </summary>
		/// <param name="zipFileName">The path and name of the zip file.</param>
		/// <param name="replaceExistingFiles">A value indicating whether existing files
		/// in the zip file should be replaced.</param>
		/// <param name="recursive">A value indicating whether sub folders should be
		/// included in the action.</param>
		/// <param name="preservePaths">A value indicating whether to preserve the
		/// folder structure of the source file(s).</param>
		/// <param name="filesToZip">One or more source files. The "filesToZip"
		/// parameter can contain the source file path and name or it can
		/// end with a general mask (e.g., "C:\Source\*.txt"). If no path is
		/// included (e.g., "*.txt"), the current directory is used.</param>
		/// <remarks>
		/// If the zip file does not exist, it is created.
		/// </remarks>
		/// <exception cref="System.ArgumentNullException">zipFileName or filesToZip is null.</exception>
		/// <exception cref="PathTooLongException">zipFileName is too long.</exception>
		/// <exception cref="ArgumentException">The source folder does not exist.</exception>
		public static void Zip( string zipFileName, bool replaceExistingFiles, bool recursive, bool preservePaths, params string[] filesToZip )
		{
			Zip(zipFileName, string.Empty, replaceExistingFiles, recursive, preservePaths, filesToZip);
		}
	
		/// <summary>
		/// Zips files or folders into a new or existing zip file.
		/// </summary>
		/// <param name="zipFileName">The path and name of the zip file.</param>
		/// <param name="encryptionPassword">The encryption password.</param>
		/// <param name="replaceExistingFiles">A value indicating whether existing files
		/// in the zip file should be replaced.</param>
		/// <param name="recursive">A value indicating whether sub folders should be
		/// included in the action.</param>
		/// <param name="preservePaths">A value indicating whether to preserve the
		/// folder structure of the source file(s).</param>
		/// <param name="filesToZip">One or more source files. The "filesToZip"
		/// parameter can contain the source file path and name or it can
		/// end with a general mask (e.g., "C:\Source\*.txt"). If no path is
		/// included (e.g., "*.txt"), the current directory is used.</param>
		/// <remarks>
		/// If the zip file does not exist, it is created.
		/// </remarks>
		/// <exception cref="System.ArgumentNullException">zipFileName, encryptionPassword or
		/// filesToZip is null.</exception>
		/// <exception cref="PathTooLongException">zipFileName is too long.</exception>
		/// <exception cref="ArgumentException">The source folder does not exist.</exception>
		public static void Zip(
		string zipFileName,
		string encryptionPassword,
		bool replaceExistingFiles,
		bool recursive,
		bool preservePaths,
		params string[] filesToZip )
		{
			try
			{
				if (zipFileName == null)
				{
					throw new ArgumentNullException("zipFileName");
				}
				if (encryptionPassword == null)
				{
					throw new ArgumentNullException("encryptionPassword");
				}
				if (filesToZip == null)
				{
					throw new ArgumentNullException("filesToZip");
				}
	
				DiskFile zipDiskFile = new DiskFile( zipFileName );
				ZipArchive zip = new ZipArchive( zipDiskFile );
				// The password is set before BeginUpdate so it applies to every file added during
				// this update.
				zip.DefaultEncryptionPassword = encryptionPassword;
				zip.BeginUpdate();
	
				// Excludes the zip file itself from the sources. Without this, zipping a folder
				// that contains the archive would try to add the archive into itself.
				FullNameFilter filter = new FullNameFilter( zipDiskFile.FullName );
				NotFilter filesExcludedFilter = new NotFilter( filter );
	
				try
				{
					foreach( string source in filesToZip )
					{
						bool sourceHasNoPath = false;
	
						// Splits each source into a folder and a mask. For example, "C:\Src\*.txt"
						// gives folder "C:\Src" and mask "*.txt". A bare "*.txt" gives an empty
						// folder, which becomes ".", the current directory.
						string sourceFolder = Path.GetDirectoryName( source );
						string sourceFile = Path.GetFileName( source );
	
						if( sourceFolder == null || sourceFolder == string.Empty )
						{
							sourceHasNoPath = true;
							sourceFolder = ".";
						}
	
						// A source ending in a separator, such as "C:\Src\", has no file part, so
						// every file in that folder is taken.
						if( sourceFile == null || sourceFile == string.Empty )
						{
							sourceFile = "*";
						}
	
						string resolvedPath = Path.GetFullPath( sourceFolder );
						DiskFolder sourceDiskFolder = new DiskFolder( resolvedPath );
	
						// A missing folder aborts the loop. EndUpdate still runs in the finally
						// block, so sources already copied stay in the archive.
						if( sourceDiskFolder.Exists == false )
						{
							throw new ArgumentException( "The source folder does not exist: " + resolvedPath, "filesToZip" );
						}
	
						if( preservePaths )
						{
							string path;
	
							// A source with no folder goes to the archive root even when paths are
							// preserved.
							if( sourceHasNoPath )
							{
								path = string.Empty;
							}
							else
							{
								// Drops the drive prefix so that it does not become part of the
								// entry path. For example, "C:\Src\Docs" becomes "\Src\Docs". A
								// path without ':' is kept as typed, so a relative "Sub\Dir" keeps
								// exactly that shape inside the archive.
								int pos = sourceFolder.IndexOf( ':' );
								path = ( pos == -1 ) ? sourceFolder : sourceFolder.Substring( pos + 1 );
							}
	
							AbstractFolder targetFolder = ( path == string.Empty ) ? zip : zip.GetFolder( path );
							sourceDiskFolder.CopyFilesTo( targetFolder, recursive, replaceExistingFiles, sourceFile, filesExcludedFilter );
						}
						else
						{
							AbstractFile[] files = sourceDiskFolder.GetFiles( recursive, sourceFile, filesExcludedFilter );
	
							foreach( AbstractFile file in files )
							{
								file.CopyTo( zip, replaceExistingFiles );
							}
						}
					}
	
				}
				finally
				{
					// Inside finally so the update begun above is always ended, even when a source
					// fails part way through.
					zip.EndUpdate();
				}

			}
			catch( FileSystemException ex )
			{
				// ArgumentException and ArgumentNullException from the checks above are not
				// FileSystemException, so they reach the caller unwrapped.
				throw new QuickZipException("An error occurred while adding files to the zip file.", ex);
			}
		}
	
		/// <summary>
		/// Zips files or folders into a new or existing zip file.
		/// </summary>
		/// <param name="zipFileName">The path and name of the zip file.</param>
		/// <param name="encryptionPassword">The encryption password.</param>
		/// <param name="replaceExistingFiles">A value indicating whether existing files
		/// in the zip file should be replaced.</param>
		/// <param name="recursive">A value indicating whether sub folders should be
		/// included in the action.</param>
		/// <param name="preservePaths">A value indicating whether to preserve the
		/// folder structure of the source file(s).</param>
		/// <param name="splitSize">The size (in bytes) of each portion of the split
		/// zip file. If greater than 0, the "splitNameFormat" parameter cannot be set
		/// to None.</param>
		/// <param name="splitNameFormat">The naming convention to use when creating
		/// split zip files. Not used if "splitSize" is 0.</param>
		/// <param name="filesToZip">One or more source files. The "filesToZip"
		/// parameter can contain the source file path and name or it can
		/// end with a general mask (e.g., "C:\Source\*.txt"). If no path is
		/// included (e.g., "*.txt"), the current directory is used.</param>
		/// <remarks>
		/// If the zip file does not exist, it is created.
		/// </remarks>
		/// <exception cref="System.ArgumentNullException">zipFileName, encryptionPassword or
		/// filesToZip is null.</exception>
		/// <exception cref="PathTooLongException">zipFileName is too long.</exception>
		/// <exception cref="ArgumentException">The source folder does not exist or
		/// splitNameFormat is None while splitSize is greater than 0.</exception>
		/// <exception cref="NotSupportedException">The zip file is a split/spanned zip file.</exception>
		public static void Zip( string zipFileName, string encryptionPassword,
			bool replaceExistingFiles, bool recursive, bool preservePaths,
			long splitSize, SplitNameFormat splitNameFormat, params string[] filesToZip )
		{
			Zip(zipFileName, encryptionPassword,
				replaceExistingFiles, recursive, preservePaths,
				splitSize, splitNameFormat,
				null, null, filesToZip);
		}
	
		/// <summary>
		/// Zips files or folders into a new or existing zip file.
		/// </summary>
		/// <param name="zipFileName">The path and name of the zip file.</param>
		/// <param name="encryptionPassword">The encryption password.</param>
		/// <param name="replaceExistingFiles">A value indicating whether existing files
		/// in the zip file should be replaced.</param>
		/// <param name="recursive">A value indicating whether sub folders should be
		/// included in the action.</param>
		/// <param name="preservePaths">A value indicating whether to preserve the
		/// folder structure of the source file(s).</param>
		/// <param name="diskRequiredCallback">A delegate that implements the "DiskRequiredCallback"
		/// delegate. This method is called when Quickzip needs more space to write to the next
		/// file in a spanned zip file.</param>
		/// <param name="userParams">User defined parameters passed when the "diskRequiredCallback"
		/// delegate is called.</param>
		/// <param name="filesToZip">One or more source files. The "filesToZip"
		/// parameter can contain the source file path and name or it can
		/// end with a general mask (e.g., "C:\Source\*.txt"). If no path is
		/// included (e.g., "*.txt"), the current directory is used.</param>
		/// <remarks>
		/// If the zip file does not exist, it is created.
		/// </remarks>
		/// <exception cref="System.ArgumentNullException">zipFileName, encryptionPassword or
		/// filesToZip is null.</exception>
		/// <exception cref="PathTooLongException">zipFileName is too long.</exception>
		/// <exception cref="ArgumentException">The source folder does not exist.</exception>
		/// <exception cref="NotSupportedException">The zip file is a split/spanned zip file.</exception>
		public static void Zip( string zipFileName, string encryptionPassword,
			bool replaceExistingFiles, bool recursive, bool preservePaths,
			DiskRequiredCallback diskRequiredCallback, object userParams, params string[] filesToZip )
		{
			Zip(zipFileName, encryptionPassword,
				replaceExistingFiles, recursive, preservePaths,
				0, SplitNameFormat.None, // Not a split zip file
				diskRequiredCallback, userParams,
				filesToZip);
		}

		internal static void Zip( string zipFileName, string encryptionPassword,
			bool replaceExistingFiles, bool recursive, bool preservePaths,
			long splitSize, SplitNameFormat splitNameFormat,
			DiskRequiredCallback diskRequiredCallback, object userParams, params string[] filesToZip )
		{
			try
			{
				if (zipFileName == null)
				{
					throw new ArgumentNullException("zipFileName");
				}
				if (encryptionPassword == null)
				{
					throw new ArgumentNullException("encryptionPassword");
				}
				if (filesToZip == null)
				{
					throw new ArgumentNullException("filesToZip");
				}
				// A positive splitSize needs a naming scheme for its parts. A splitSize of 0 means
				// no split, and the format is then ignored.
				if (splitSize > 0 && splitNameFormat == SplitNameFormat.None)
				{
					throw new ArgumentException("The splitNameFormat cannot be None if splitSize is greater than 0.", "splitNameFormat");
				}
				
				ZipEvents events = new ZipEvents();
				object[] eventsData = null;
	
				// eventsData stays null when there is no callback. OnDiskRequired is then never
				// subscribed, so it never reads the null array.
				if(diskRequiredCallback != null)
				{
					events.DiskRequired += new DiskRequiredEventHandler(OnDiskRequired);
					eventsData = new object[] { diskRequiredCallback, userParams };
				}
	
				DiskFile zipDiskFile = new DiskFile( zipFileName );
				ZipArchive zip = new ZipArchive( events, eventsData, zipDiskFile );
	
				// Existing archives that span more than one disk are refused before any update
				// begins.
				if( zip.DiskNumber > 1 )
				{
					throw new NotSupportedException("QuickZip does not support updating spanned or split zip files.");
				}
	
				// Spanning is only allowed when there is a callback to ask for the next disk.
				zip.AllowSpanning = ( diskRequiredCallback != null );
				zip.DefaultEncryptionPassword = encryptionPassword;
				zip.BeginUpdate();
	
				// The split settings are applied after BeginUpdate, inside the update.
				zip.SplitNameFormat = splitNameFormat;
				zip.SplitSize = splitSize;
	
				FullNameFilter filter = new FullNameFilter( zipDiskFile.FullName );
				NotFilter filesExcludedFilter = new NotFilter( filter );
	
				try
				{
					foreach( string source in filesToZip )
					{
						bool sourceHasNoPath = false;
	
						string sourceFolder = Path.GetDirectoryName( source );
						string sourceFile = Path.GetFileName( source );
	
						if( sourceFolder == null || sourceFolder == string.Empty )
						{
							sourceHasNoPath = true;
							sourceFolder = ".";
						}
	
						if( sourceFile == null || sourceFile == string.Empty )
						{
							sourceFile = "*";
						}
	
						string resolvedPath = Path.GetFullPath( sourceFolder );
						DiskFolder sourceDiskFolder = new DiskFolder( resolvedPath );
	
						if( sourceDiskFolder.Exists == false )
						{
							throw new ArgumentException( "The source folder does not exist: " + resolvedPath, "filesToZip" );
						}
	
	
						if( preservePaths )
						{
							string path;
	
							if( sourceHasNoPath )
							{
								path = string.Empty;
							}
							else
							{
								int pos = sourceFolder.IndexOf( ':' );
								path = ( pos == -1 ) ? sourceFolder : sourceFolder.Substring( pos + 1 );
							}
	
							AbstractFolder targetFolder = ( path == string.Empty ) ? zip : zip.GetFolder( path );
							sourceDiskFolder.CopyFilesTo( targetFolder, recursive, replaceExistingFiles, sourceFile, filesExcludedFilter );
						}
						else
						{
							AbstractFile[] files = sourceDiskFolder.GetFiles( recursive, sourceFile, filesExcludedFilter );
	
							foreach( AbstractFile file in files )
							{
								file.CopyTo( zip, replaceExistingFiles );
							}
						}
					}
	
				}
				finally
				{
					// The same events and data are passed to EndUpdate, because the disk requests
					// for writing happen while the update is committed.
					zip.EndUpdate( events, eventsData );
				}
			}
			catch( FileSystemException ex )
			{
				throw new QuickZipException("An error occurred while adding files to the zip file.", ex);
			}
		}

		/// <summary>
		/// Zips files or folders into a new or existing zip file.
		/// </summary>
		/// <param name="zipFileName">The path and name of the zip file.</param>
		/// <param name="encryptionPassword">The encryption password.</param>
		/// <param name="replaceExistingFiles">A value indicating whether existing files
		/// in the zip file should be replaced.</param>
		/// <param name="recursive">A value indicating whether sub folders should be
		/// included in the action.</param>
		/// <param name="preservePaths">A value indicating whether to preserve the
		/// folder structure of the source file(s).</param>
		/// <param name="sfx">Any object derived from <see cref="FenraTor.Sfx.XceedSfxPrefix">XceedSfxPrefix</see>
		/// that represents the SFX code to include.</param>
		/// <param name="filesToZip">One or more source files. The "filesToZip"
		/// parameter can contain the source file path and name or it can
		/// end with a general mask (e.g., "C:\Source\*.txt"). If no path is
		/// included (e.g., "*.txt"), the current directory is used.</param>
		/// <remarks>
		/// If the zip file does not exist, it is created.
		/// </remarks>
		/// <exception cref="System.ArgumentNullException">zipFileName, encryptionPassword, sfx or
		/// filesToZip is null.</exception>
		/// <exception cref="PathTooLongException">zipFileName is too long.</exception>
		/// <exception cref="ArgumentException">The source folder does not exist.</exception>
		public static void Zip(
			string zipFileName,
			string encryptionPassword,
			bool replaceExistingFiles,
			bool recursive,
			bool preservePaths,
			FenraTor.Sfx.XceedSfxPrefix sfx,
			params string[] filesToZip
			)
		{
			Zip(zipFileName, encryptionPassword,
				replaceExistingFiles, recursive, preservePaths,
				sfx,
				null, null,
				filesToZip);
		}

		/// <summary>
		/// Zips files or folders into a new or existing zip file.
		/// </summary>
		/// <param name="zipFileName">The path and name of the zip file.</param>
		/// <param name="encryptionPassword">The encryption password.</param>
		/// <param name="replaceExistingFiles">A value indicating whether existing files
		/// in the zip file should be replaced.</param>
		/// <param name="recursive">A value indicating whether sub folders should be
		/// included in the action.</param>
		/// <param name="preservePaths">A value indicating whether to preserve the
		/// folder structure of the source file(s).</param>
		/// <param name="sfx">Any object derived from <see cref="FenraTor.Sfx.XceedSfxPrefix">XceedSfxPrefix</see>
		/// that represents the SFX code to include.</param>
		/// <param name="diskRequiredCallback">A delegate that implements the "DiskRequiredCallback"
		/// delegate. This method is called when Quickzip needs more space to write to the next
		/// file in a spanned zip file.</param>
		/// <param name="userParams">User defined parameters passed when the "diskRequiredCallback"
		/// delegate is called.</param>
		/// <param name="filesToZip">One or more source files. The "filesToZip"
		/// parameter can contain the source file path and name or it can
		/// end with a general mask (e.g., "C:\Source\*.txt"). If no path is
		/// included (e.g., "*.txt"), the current directory is used.</param>
		/// <remarks>
		/// If the zip file does not exist, it is created.
		/// </remarks>
		/// <exception cref="System.ArgumentNullException">zipFileName, encryptionPassword, sfx or
		/// filesToZip is null.</exception>
		/// <exception cref="PathTooLongException">zipFileName is too long.</exception>
		/// <exception cref="ArgumentException">The source folder does not exist.</exception>
		public static void Zip(
			string zipFileName,
			string encryptionPassword,
			bool replaceExistingFiles,
			bool recursive,
			bool preservePaths,
			FenraTor.Sfx.XceedSfxPrefix sfx,
			DiskRequiredCallback diskRequiredCallback, object userParams, 
			params string[] filesToZip )
		{
			try
			{
				if (zipFileName == null)
				{
					throw new ArgumentNullException("zipFileName");
				}
				if (encryptionPassword == null)
				{
					throw new ArgumentNullException("encryptionPassword");
				}
				// sfx is required here. The overloads without sfx are the ones that build archives
				// with no prefix.
				if (sfx == null)
				{
					throw new ArgumentNullException("sfx");
				}
				if (filesToZip == null)
				{
					throw new ArgumentNullException("filesToZip");
				}
				
				
				ZipEvents events = new ZipEvents();
				object[] eventsData = null;
	
				if(diskRequiredCallback != null)
				{
					events.DiskRequired += new DiskRequiredEventHandler(OnDiskRequired);
					eventsData = new object[] { diskRequiredCallback, userParams };
				}
	
	
				DiskFile zipDiskFile = new DiskFile( zipFileName );
				ZipArchive zip = new ZipArchive( events, eventsData, zipDiskFile );
				zip.AllowSpanning = ( diskRequiredCallback != null );
				zip.DefaultEncryptionPassword = encryptionPassword;
				zip.BeginUpdate();
	
				// Set inside the update so the prefix is written when EndUpdate commits the
				// archive.
				zip.SfxPrefix = sfx;
				
				FullNameFilter filter = new FullNameFilter( zipDiskFile.FullName );
				NotFilter filesExcludedFilter = new NotFilter( filter );
	
				try
				{
					foreach( string source in filesToZip )
					{
						bool sourceHasNoPath = false;
	
						string sourceFolder = Path.GetDirectoryName( source );
						string sourceFile = Path.GetFileName( source );
	
						if( sourceFolder == null || sourceFolder == string.Empty )
						{
							sourceHasNoPath = true;
							sourceFolder = ".";
						}
	
						if( sourceFile == null || sourceFile == string.Empty )
						{
							sourceFile = "*";
						}
	
						string resolvedPath = Path.GetFullPath( sourceFolder );
						DiskFolder sourceDiskFolder = new DiskFolder( resolvedPath );
	
						if( sourceDiskFolder.Exists == false )
						{
							throw new ArgumentException( "The source folder does not exist: " + resolvedPath, "filesToZip" );
						}
	
	
						if( preservePaths )
						{
							string path;
	
							if( sourceHasNoPath )
							{
								path = string.Empty;
							}
							else
							{
								int pos = sourceFolder.IndexOf( ':' );
								path = ( pos == -1 ) ? sourceFolder : sourceFolder.Substring( pos + 1 );
							}
	
							AbstractFolder targetFolder = ( path == string.Empty ) ? zip : zip.GetFolder( path );
							sourceDiskFolder.CopyFilesTo( targetFolder, recursive, replaceExistingFiles, sourceFile, filesExcludedFilter );
						}
						else
						{
							AbstractFile[] files = sourceDiskFolder.GetFiles( recursive, sourceFile, filesExcludedFilter );
	
							foreach( AbstractFile file in files )
							{
								file.CopyTo( zip, replaceExistingFiles );
							}
						}
					}
					
				}
				finally
				{
					zip.EndUpdate( events, eventsData );
				}
			}
			catch( FileSystemException ex )
			{
				throw new QuickZipException("An error occurred while adding files to the zip file.", ex);
			}
		}

		/// <summary>
		/// Extracts files or folders from a zip file.
		/// </summary>
		/// <param name="zipFileName">The path and name of the zip file.</param>
		/// <param name="destinationFolder">The destination folder. If it does not exist,
		/// it is created.</param>
		/// <param name="filesToUnzip">One or more source files. The "filesToUnzip"
		/// parameter can contain the source file path and name or it can
		/// end with a general mask (e.g., "C:\Source\*.txt"). If no path is
		/// included (e.g., "*.txt"), the root folder of the zip file is used.</param>
		/// <remarks>
		/// If the destination folder does not exist, it is created.
		/// </remarks>
		/// <exception cref="System.ArgumentNullException">zipFileName or filesToUnzip is null.</exception>
		/// <exception cref="PathTooLongException">zipFileName or destinationFolder is too long.</exception>
		/// <exception cref="ArgumentException">The zip file or source folder does not exist.</exception>
		public static void Unzip( string zipFileName, string destinationFolder, params string[] filesToUnzip )
		{
			// This overload replaces, recurses and preserves paths, with an empty password and no
			// disk callback.
			Unzip(zipFileName, destinationFolder, string.Empty, true, true, true, null, null, filesToUnzip);
		}

		/// <summary>
		/// Extracts files or folders from a zip file.
		/// </summary>
		/// <param name="zipFileName">The path and name of the zip file.</param>
		/// <param name="destinationFolder">The destination folder. If it does not exist,
		/// it is created.</param>
		/// <param name="replaceExistingFiles">A value indicating whether existing files
		/// in the destination folder should be replaced.</param>
		/// <param name="recursive">A value indicating whether sub folders should be
		/// included in the action.</param>
		/// <param name="preservePaths">A value indicating whether to preserve the
		/// folder structure of the source file(s).</param>
		/// <param name="filesToUnzip">One or more source files. The "filesToUnzip"
		/// parameter can contain the source file path and name or it can
		/// end with a general mask (e.g., "C:\Source\*.txt"). If no path is
		/// included (e.g., "*.txt"), the root folder of the zip file is used.</param>
		/// <remarks>
		/// If the destination folder does not exist, it is created.
		/// </remarks>
		/// <exception cref="System.ArgumentNullException">zipFileName or filesToUnzip is null.</exception>
		/// <exception cref="PathTooLongException">zipFileName or destinationFolder is too long.</exception>
		/// <exception cref="ArgumentException">The zip file or source folder does not exist.</exception>
		public static void Unzip( string zipFileName, string destinationFolder,
			bool replaceExistingFiles, bool recursive, bool preservePaths, params string[] filesToUnzip)
		{
			Unzip(zipFileName, destinationFolder, string.Empty,
				replaceExistingFiles, recursive, preservePaths,
				null, null,
				filesToUnzip);
		}

		/// <summary>
		/// Extracts files or folders from a zip file.
		/// </summary>
		/// <param name="zipFileName">The path and name of the zip file.</param>
		/// <param name="destinationFolder">The destination folder. If it does not exist,
		/// it is created.</param>
		/// <param name="decryptionPassword">The decryption password.</param>
		/// <param name="replaceExistingFiles">A value indicating whether existing files
		/// in the destination folder should be replaced.</param>
		/// <param name="recursive">A value indicating whether sub folders should be
		/// included in the action.</param>
		/// <param name="preservePaths">A value indicating whether to preserve the
		/// folder structure of the source file(s).</param>
		/// <param name="filesToUnzip">One or more source files. The "filesToUnzip"
		/// parameter can contain the source file path and name or it can
		/// end with a general mask (e.g., "C:\Source\*.txt"). If no path is
		/// included (e.g., "*.txt"), the root folder of the zip file is used.</param>
		/// <remarks>
		/// If the destination folder does not exist, it is created.
		/// </remarks>
		/// <exception cref="System.ArgumentNullException">zipFileName, decryptionPassword or
		/// filesToUnzip is null.</exception>
		/// <exception cref="PathTooLongException">zipFileName or destinationFolder is too long.</exception>
		/// <exception cref="ArgumentException">The zip file or source folder does not exist.</exception>
		public static void Unzip( string zipFileName, string destinationFolder,
			string decryptionPassword, bool replaceExistingFiles, bool recursive,
			bool preservePaths, params string[] filesToUnzip)
		{
			Unzip(zipFileName, destinationFolder, decryptionPassword,
				replaceExistingFiles, recursive, preservePaths,
				null, null,
				filesToUnzip);
		}

		/// <summary>
		/// Extracts files or folders from a zip file.
		/// </summary>
		/// <param name="zipFileName">The path and name of the zip file.</param>
		/// <param name="destinationFolder">The destination folder. If it does not exist,
		/// it is created.</param>
		/// <param name="decryptionPassword">The decryption password.</param>
		/// <param name="replaceExistingFiles">A value indicating whether existing files
		/// in the destination folder should be replaced.</param>
		/// <param name="recursive">A value indicating whether sub folders should be
		/// included in the action.</param>
		/// <param name="preservePaths">A value indicating whether to preserve the
		/// folder structure of the source file(s).</param>
		/// <param name="diskRequiredCallback">A delegate that implements the "DiskRequiredCallback"
		/// delegate. This method is called when Quickzip needs the next disk of a
		/// spanned zip file.</param>
		/// <param name="userParams">User defined parameters passed when the "diskRequiredCallback"
		/// delegate is called.</param>
		/// <param name="filesToUnzip">One or more source files. The "filesToUnzip"
		/// parameter can contain the source file path and name or it can
		/// end with a general mask (e.g., "C:\Source\*.txt"). If no path is
		/// included (e.g., "*.txt"), the root folder of the zip file is used.</param>
		/// <remarks>
		/// If the destination folder does not exist, it is created.
		/// </remarks>
		/// <exception cref="System.ArgumentNullException">zipFileName, decryptionPassword or
		/// filesToUnzip is null.</exception>
		/// <exception cref="PathTooLongException">zipFileName or destinationFolder is too long.</exception>
		/// <exception cref="ArgumentException">The zip file or source folder does not exist.</exception>
		public static void Unzip( string zipFileName, string destinationFolder,
			string decryptionPassword, bool replaceExistingFiles, bool recursive, bool preservePaths,
			DiskRequiredCallback diskRequiredCallback, object userParams, params string[] filesToUnzip )
		{
			try
			{
				if (zipFileName == null)
				{
					throw new ArgumentNullException("zipFileName");
				}
				if (decryptionPassword == null)
				{
					throw new ArgumentNullException("decryptionPassword");
				}
				// An empty array is also refused, reported as ArgumentNullException, rather than
				// extracting nothing.
				if (filesToUnzip == null || filesToUnzip.Length == 0)
				{
					throw new ArgumentNullException("filesToUnzip");
				}
	
				DiskFile zipDiskFile = new DiskFile( zipFileName );
	
				if( zipDiskFile.Exists == false )
				{
					throw new ArgumentException("The zip file must exist.", "zipFileName");
				}
	
				ZipEvents events = new ZipEvents();
				object[] eventsData = null;
	
				if(diskRequiredCallback != null)
				{
					events.DiskRequired += new DiskRequiredEventHandler(OnDiskRequired);
					eventsData = new object[] { diskRequiredCallback, userParams };
				}
	
				ZipArchive zip = new ZipArchive( events, eventsData, zipDiskFile );
				zip.DefaultDecryptionPassword = decryptionPassword;
				// The destination is not checked here. The documentation states it is created when
				// missing.
				DiskFolder targetFolder = new DiskFolder( destinationFolder );
	
				foreach( string source in filesToUnzip )
				{
					string sourceFolder = Path.GetDirectoryName( source );
					string sourceFile = Path.GetFileName( source );
	
					// Inside the archive, a source without a folder means the root, "/".
					if( ( sourceFolder == null ) || ( sourceFolder == string.Empty ) )
					{
						sourceFolder = "/";
					}
					else
					{
						// A trailing separator is added only when none is present.
						// GetDirectoryName normally strips it, so "docs\*.txt" becomes folder
						// "docs/" with mask "*.txt", and GetFolder receives a folder path.
						if (sourceFolder.EndsWith( Path.DirectorySeparatorChar.ToString() ) == false )
						{
							if (sourceFolder.EndsWith( Path.AltDirectorySeparatorChar.ToString() ) == false )
							{
								sourceFolder += "/";
							}
						}
					}
	
					if( ( sourceFile == null ) || ( sourceFile == string.Empty ) )
					{
						sourceFile = "*";
					}
	
					AbstractFolder sourceDiskFolder = zip.GetFolder( sourceFolder );
	
					// A folder missing from the archive aborts the remaining sources. Files from
					// earlier sources are already extracted.
					if( sourceDiskFolder.Exists == false )
					{
						throw new ArgumentException("The source folder does not exist in the zip file: " + sourceFolder, "filesToUnzip");
					}
	
					AbstractFile[] files = sourceDiskFolder.GetFiles( recursive, sourceFile);
					// Runs before either copy branch, so one bad entry aborts the whole source
					// mask before any file of it is extracted. Sources handled in earlier loop
					// passes stay extracted. The check covers the same recursive flag and mask
					// that the copy below uses.
					CheckEntryPaths( files );
	
					if (preservePaths)
					{
						// Copies with the same mask and recursive flag that CheckEntryPaths just
						// inspected. Keep the two calls in step, or the check no longer covers
						// what gets extracted.
						sourceDiskFolder.CopyFilesTo( events, eventsData, targetFolder, recursive, replaceExistingFiles, sourceFile);
					}
					else
					{
						foreach( AbstractFile file in files )
						{
							// Without preservePaths, every matched file lands directly in the
							// target folder. Two files with the same name from different zip
							// folders then collide, and replaceExistingFiles decides which one is
							// kept.
							file.CopyTo( events, eventsData, targetFolder, replaceExistingFiles);
						}
					}
				}
			}
			catch( FileSystemException ex )
			{
				throw new QuickZipException("An error occurred while extracting files from the zip file.", ex);
			}
		}

		/// <summary>
		/// Rejects any entry whose path has a ".." segment, before anything is written to disk, so
		/// extraction cannot place a file above the destination folder. Both separators are split
		/// on because entry names may use '/' or '\'. For example, "docs/../../x.txt" is rejected,
		/// while "docs/..x.txt" passes because "..x.txt" is not exactly "..".
		/// </summary>
		private static void CheckEntryPaths( AbstractFile[] files )
		{
			foreach( AbstractFile file in files )
			{
				foreach( string part in file.FullName.Split( '/', '\\' ) )
				{
					if( part == ".." )
					{
						throw new ArgumentException( "The zip file contains an entry whose path leaves the destination folder: " + file.FullName, "zipFileName" );
					}
				}
			}
		}

		/// <summary>
		/// Removes files or folders from a zip file.
		/// </summary>
		/// <param name="zipFileName">The path and name of the zip file.</param>
		/// <param name="filesToRemove">One or more source files. The "filesToRemove"
		/// parameter can contain the source file path and name or it can
		/// end with a general mask (e.g., "C:\Source\*.txt"). If no path is
		/// included (e.g., "*.txt"), the root folder of the zip file is used.</param>
		/// <remarks>
		/// Sub folders are always included in the action.
		/// </remarks>
		/// <exception cref="System.ArgumentNullException">zipFileName or filesToRemove is null.</exception>
		/// <exception cref="PathTooLongException">zipFileName is too long.</exception>
		/// <exception cref="ArgumentException">The zip file or source folder does not exist.</exception>
		/// <exception cref="NotSupportedException">The zip file is a split/spanned zip file.</exception>
		public static void Remove( string zipFileName, params string[] filesToRemove )
		{
			Remove(zipFileName, true, filesToRemove);
		}

		/// <summary>
		/// Removes files or folders from a zip file.
		/// </summary>
		/// <param name="zipFileName">The path and name of the zip file.</param>
		/// <param name="recursive">A value indicating whether sub folders should be
		/// included in the action.</param>
		/// <param name="filesToRemove">One or more source files. The "filesToRemove"
		/// parameter can contain the source file path and name or it can
		/// end with a general mask (e.g., "C:\Source\*.txt"). If no path is
		/// included (e.g., "*.txt"), the root folder of the zip file is used.</param>
		/// <exception cref="System.ArgumentNullException">zipFileName or filesToRemove is null.</exception>
		/// <exception cref="PathTooLongException">zipFileName is too long.</exception>
		/// <exception cref="ArgumentException">The zip file or source folder does not exist.</exception>
		/// <exception cref="NotSupportedException">The zip file is a split/spanned zip file.</exception>
		public static void Remove( string zipFileName, bool recursive, params string[] filesToRemove )
		{
			try
			{
				if (zipFileName == null)
				{
					throw new ArgumentNullException("zipFileName");
				}
				// As in Unzip, an empty array counts as missing.
				if (filesToRemove == null || filesToRemove.Length == 0)
				{
					throw new ArgumentNullException("filesToRemove");
				}
	
				DiskFile zipDiskFile = new DiskFile( zipFileName );
	
				if( zipDiskFile.Exists == false )
				{
					throw new ArgumentException( "The zip file must exist.", "zipFileName" );
				}
	
				ZipArchive zip = new ZipArchive( zipDiskFile );
	
				// Removing from split or spanned archives is refused before BeginUpdate, so
				// nothing is changed.
				if( zip.DiskNumber > 1 )
				{
					throw new NotSupportedException("QuickZip does not support removing files from a spanned or split zip file.");
				}
	
				zip.BeginUpdate();
	
				try
				{
					foreach( string source in filesToRemove )
					{
						string sourceFolder = Path.GetDirectoryName( source );
						string sourceFile = Path.GetFileName( source );
	
						// The folder normalization mirrors Unzip: an empty folder means the
						// archive root, and a trailing "/" is added when missing.
						if( ( sourceFolder == null ) || ( sourceFolder == string.Empty ) )
						{
							sourceFolder = "/";
						}
						else
						{
							if (sourceFolder.EndsWith( Path.DirectorySeparatorChar.ToString() ) == false )
							{
								if (sourceFolder.EndsWith( Path.AltDirectorySeparatorChar.ToString() ) == false )
								{
									sourceFolder += "/";
								}
							}
						}
	
						if( ( sourceFile == null ) || ( sourceFile == string.Empty ) )
						{
							sourceFile = "*";
						}
	
						AbstractFolder sourceDiskFolder = zip.GetFolder( sourceFolder );
	
						if( sourceDiskFolder.Exists == false )
						{
							throw new ArgumentException("The folder does not exist in the zip file: " + sourceFolder, "filesToRemove");
						}
	
						// With recursive set, files in subfolders that match the mask are deleted
						// too.
						AbstractFile[] files = sourceDiskFolder.GetFiles( recursive, sourceFile );
	
						foreach( AbstractFile file in files )
						{
							try
							{
								file.Delete();
							}
							catch( ItemDoesNotExistException )
							{
								// Ignore this exception because Delete
								// deletes the "container" once all zipped
								// files are deleted.
							}
						}
					}
				}
				finally
				{
					// Ends the update even after a missing folder or a failed delete, so deletions
					// already made are kept.
					zip.EndUpdate();
				}

			}
			catch( FileSystemException ex )
			{
				throw new QuickZipException("An error occurred while removing files from the zip file.", ex);
			}
		}

		/// <summary>
		/// Defines a method that is called when quickzip needs another disk before it can
		/// write to or read from the next file in a split or spanned zip file.
		/// </summary>
		/// <param name="zipFileName">The path and name of the zip file.</param>
		/// <param name="diskNumber">The disk number.</param>
		/// <param name="userParams">User defined parameters passed to the method.</param>
		/// <returns>true to retry, false to cancel.</returns>
		public delegate bool DiskRequiredCallback(string zipFileName, int diskNumber, object userParams);

		/// <summary>
		/// Bridges the archive's DiskRequired event to the user's DiskRequiredCallback. It is only
		/// subscribed when a callback was given, so UserData is then always the two-element array
		/// {callback, userParams} built by the caller. A true result from the callback becomes
		/// Retry and false becomes Cancel.
		/// </summary>
		private static void OnDiskRequired(object sender, DiskRequiredEventArgs e)
		{
			// Disk requests raised while deleting never reach the user callback; the event's own
			// Action is left unchanged.
			if(e.Reason != DiskRequiredReason.Deleting)
			{
				// The user is asked only when the archive proposes Cancel, or when it is updating.
				// Otherwise the archive's proposed action stands.
				if(e.Action == DiskRequiredAction.Cancel || e.Reason == DiskRequiredReason.Updating)
				{
					// This cast relies on the handler being subscribed only alongside eventsData.
					// Subscribing it elsewhere without that array would throw here.
					object[] eventData = (object[])e.UserData;
					DiskRequiredCallback userCallback = (DiskRequiredCallback)eventData[0];
					object userParams = eventData[1];
					e.Action = userCallback(e.ZipFile.FullName, e.DiskNumber, userParams) ? DiskRequiredAction.Retry : DiskRequiredAction.Cancel;
				}
			}
		}
	}
}
