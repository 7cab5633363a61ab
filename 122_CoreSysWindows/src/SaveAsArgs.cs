/*
 * Carries save-as dialog settings and an optional result stream between a presenter and the
 * dialog. The constructor sets empty strings, turns path checking and overwrite prompting on, and
 * leaves no stream.
 */
using System;
using System.IO;
using Core.Sys.NoRes;

namespace Core.Sys.Windows {
	public class SaveAsArgs : BaseFileDialogArgs, IDisposable {

		public SaveAsArgs() {
			FileName = String.Empty;
			DefaultExt = String.Empty;
			CheckPathExists = true;
			OverwritePrompt = true;
			Filter = String.Empty;
			ReturnStream = false;
			FileStream = null;
		}

		[NotNull]
		public String FileName {
			get;
			set;
		}

		public Boolean OverwritePrompt {
			get;
			set;
		}

		public Boolean ReturnStream {
			get;
			set;
		}

		[CanBeNull]
		public Stream FileStream {
			get;
			set;
		}

		/// <summary>
		/// Disposes Managed Code
		/// </summary>
		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Disposes Managed Code
		/// </summary>
		/// <param name="disposing"></param>
		protected virtual void Dispose(Boolean disposing) {
			//cleanup managed code
			if (!Disposed) {
				// Dispose only drops the reference to FileStream and never closes the stream, so
				// whoever opened it must close it.
				if (disposing) {
					FileStream = null;
				}
			}
			Disposed = true;
		}

		protected Boolean Disposed {
			get;
			private set;
		}
	}
}
