/*
 * Wraps the C1Zip library to pack single files, wildcard matches or file lists into a zip archive,
 * to extract an archive into a folder, and to compress and decompress strings in memory. The file
 * operations open a batch on a C1ZipFile and hook its Progress event to ZProgress, which copies
 * the position into one shared ZipEventArgs and passes it to OnProgress. If nothing subscribes to
 * ZipProgress, OnProgress shows its own progress form instead. Per-file counts go through
 * OnBrojFajla, and most errors go out through ZipPoruka instead of being thrown. The zip and unzip
 * methods end in OnFinish, which sends a final full report to ZipEnd subscribers and closes the
 * form.
 */
using System;
using C1.C1Zip;
using System.IO;
using System.Collections;
using Norvovik.Util;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace Norvovik.Util
{
	/// <summary>
	/// The fixed Guid and AutoDual class interface expose this class to COM under a stable
	/// identifier, with a generated dual interface.
	/// </summary>
	[Guid("A93FAEAD-8446-4B01-972A-54A4774CA0F0")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class Zip : IDisposable
	{
        public event ZipProgressEventHandler ZipProgress;

        public event PorukaEventHandler ZipPoruka;

        /// <summary>
        /// A single ZipEventArgs is reused for every report and every operation on this instance.
        /// The class never resets its Cancel, BrojFajla and UkupnoFajlova values, so they carry
        /// over from one call to the next.
        /// </summary>
        private ZipEventArgs _progres = new ZipEventArgs();

		public Zip()
		{
			DllLoader.Inicijalizacija();
		}

        public delegate void ZipProgressEventHandler(object sender, ZipEventArgs e);

        public delegate void PorukaEventHandler(object sender, string poruka);

        public delegate void ZipEndEventHandler(object sender);

        public event ZipEndEventHandler ZipEnd;

		Forme.ProgresForma _fProgresForma;

        /// <summary>
        /// Becomes true when the user cancels on the built-in progress form, and from then on
        /// OnProgress shows nothing. The zip and unzip loops never read it.
        /// </summary>
        bool mv_prekini;

        /// <summary>
        /// With a ZipProgress subscriber, the report is only forwarded. Without one, the form is
        /// created and shown on the first report and fed through its ProgresZip delegate. Once the
        /// form's bPrekini is set, it is closed and disposed, but the field still points to it.
        /// </summary>
        private void OnProgress(ZipEventArgs e)
        {
            if (ZipProgress == null)
            {
                if (!mv_prekini)
                {
                    if (_fProgresForma == null)
                    {
                        _fProgresForma = new Forme.ProgresForma();
                        _fProgresForma.Text = "Zip/Unzip (c) 2010 - Studio NORVOVIK";
                        _fProgresForma.Show();
                    }

                    if (_fProgresForma.ProgresZip != null)
                        _fProgresForma.ProgresZip(this, e);

                    if (_fProgresForma.bPrekini)
                    {
                        mv_prekini = true;
                        _fProgresForma.Close();
                        _fProgresForma.Dispose();
                        return;
                    }
                }
            }
            else
            {
                ZipProgress(this, e);
            }
        }

		/// <summary>
		/// Per-file counts reach only ZipProgress subscribers, never the built-in form.
		/// </summary>
		private void OnBrojFajla(ZipEventArgs e)
		{
			if (ZipProgress != null)
			{
				ZipProgress(this, e);
			}
		}

        private void OnPoruka(string poruka)
        {
            if (ZipPoruka != null)
            {
                ZipPoruka(this, poruka);
            }
        }

		/// <summary>
		/// Only when ZipEnd has subscribers is Value forced up to Max, for example 40 of 100
		/// becoming 100 of 100, so the last report reads as complete. The form is closed either
		/// way.
		/// </summary>
		private void OnFinish()
		{
            if (ZipEnd != null)
            {
                _progres.Value = _progres.Max;
                OnProgress(_progres);
                ZipEnd(this);
            }

			if (_fProgresForma != null)
			{
				// The form may already have been closed and disposed by a cancel in OnProgress, so
				// any exception from closing it again is ignored.
				try
				{
					_fProgresForma.Close();
					_fProgresForma.Dispose();
				}
				catch (Exception)
				{

				}
			}
		}

		/// <summary>
		/// Takes a path with a file-name pattern and hands it to ZipFiles, which throws when
		/// nothing matches.
		/// </summary>
		public void ZipFolder(string source, string dest)
		{
			ZipFiles(source, dest);
		}

		public string SourceFile
		{
			get { return _sourceFile; }
			set { _sourceFile = value; }
		}

		public string DestFile
		{
			get { return _destFile; }
			set { _destFile = value; }
		}

		public string DestFolder
		{
			get { return _destFolder; }
			// A trailing backslash is added so UnzipFile can join the folder and an entry name
			// directly, for example "C:\out" becomes "C:\out\". A null value throws here.
			set
			{
				_destFolder = value;

				if (!_destFolder.EndsWith(@"\"))
					_destFolder = _destFolder + @"\";
			}
		}

		/// <summary>
		/// Both properties must be non-empty. The non-short-circuit | evaluates both checks, and a
		/// null property throws before the try is reached.
		/// </summary>
		public void ZipFile()
		{
			if (_sourceFile.Length == 0 | _destFile.Length == 0)
				return;

			try
			{
				ZipFile(_sourceFile, _destFile);
				
			}
			catch (Exception ex)
			{
                OnPoruka(ex.Message);
			}
		}
        
	    /// <summary>
	    /// The ArrayList is used only when a property is empty, and then both paths are replaced,
	    /// source from index 0 and destination from index 1. Any other argument type leaves the
	    /// method silently in that case.
	    /// </summary>
	    public void ZipFile(object sFajlovi)
		{
		    if (_sourceFile.Length == 0 | _destFile.Length == 0)
			{
				if (sFajlovi is ArrayList)
				{
					_sourceFile = (string)((ArrayList)sFajlovi)[0];
					_destFile = (string)((ArrayList)sFajlovi)[1];
				}
				else
				{
					return;
				}
			}

			try
			{
				ZipFile(_sourceFile, _destFile);
			}
			catch (Exception ex)
			{
                OnPoruka(ex.Message);
			}
		}

		/// <summary>
		/// Errors while adding entries are reported through ZipPoruka. CloseBatch sits outside the
		/// try, so an error from it reaches the caller and skips the final report.
		/// </summary>
		public void ZipFile(string source, string dest)
		{

			
			C1ZipFile c1zip = new C1ZipFile(dest);
			c1zip.Progress += new C1.C1Zip.ZipProgressEventHandler(ZProgress);

            c1zip.OpenBatch();

			try
			{
                if (source.Contains("*"))
                {
                    // A wildcard path is given a placeholder name just so FileInfo can work out
                    // the directory; the search pattern is the file name part of the source,
                    // e.g. "*.txt" from "C:\d\*.txt".
                    System.IO.FileInfo fi = new System.IO.FileInfo(source.Replace("*", "XXX"));
                    System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(fi.DirectoryName);

                    string str = Path.GetFileName(source);
                    // Only the top directory is searched for files that match the pattern.
                    foreach (System.IO.FileInfo f in di.GetFiles(str))
                        c1zip.Entries.Add(f.FullName);
                }
                else
                {
                    c1zip.Entries.Add(source);
                }
			}
			catch (ZipFileException ex)
			{
                OnPoruka("Greška kod zipovanja (ZIP): " + ex.Message);
			}
			catch (Exception ex)
			{
                OnPoruka("Greška kod zipovanja: " + ex.Message);
			}

			c1zip.CloseBatch();
			c1zip.Progress -= new C1.C1Zip.ZipProgressEventHandler(ZProgress);

			// Max is set to the last position so the final report reads as complete; OnFinish then
			// also runs.
			_progres.Max = _progres.Value;
			OnProgress(_progres);

			OnFinish();
        }

        /// <summary>
        /// Max and Value come from the library's file length and position, so they measure bytes
        /// within the current file, not progress over the whole batch.
        /// </summary>
        private void ZProgress(object sender, ZipProgressEventArgs e)
		{
			_progres.Max = e.FileLengthLong;
			_progres.Value = e.Position;
            _progres.FileName = e.FileName;
			OnProgress(_progres);
		}

		/// <param name="source">Fajlovi za pakovanje</param>
		/// <param name="dest">Odredišni zip fajl</param>
		protected void ZipFiles(string source, string dest)
		{

            // The source is split into a directory and a file-name pattern, for example
            // "C:\data\log*.csv" gives "C:\data" and "log*.csv".
            string sPath = Path.GetDirectoryName(source);

            string sExtension = "*.*";

            sExtension = NorvovikStr.Right(source, source.EndsWith("*") ? 2 : 5);

            sExtension = Path.GetFileName(source);

            string[] files = System.IO.Directory.GetFiles(sPath, sExtension, System.IO.SearchOption.TopDirectoryOnly);

			if (files.Length == 0)
				throw new Exception("Nema fajlova za pakovanje");

			ZipFilesList(files, dest);
			
		}

        /// <summary>
        /// Standardni zip iz c1zip .dll
        /// </summary>
        /// <param name="sourceFileList"></param>
        /// <param name="dest"></param>
		public void ZipFilesList(string[] sourceFileList, string dest)
		{
			C1ZipFile c1zip = new C1ZipFile(dest);
            c1zip.Progress += new C1.C1Zip.ZipProgressEventHandler(ZProgress);

			c1zip.OpenBatch();
            
			// i is a one-based counter, and BrojFajla is reported before each file is added, so
			// handlers see 1 of 3 before the first file is compressed. Cancel is checked right
			// after those handlers run.
			int i = 0;

            _progres.UkupnoFajlova = sourceFileList.Length;
            
			foreach (string file in sourceFileList)
			{
                i++;

                _progres.BrojFajla = i;
                OnBrojFajla(_progres);

                // Cancel is read from the shared _progres that handlers receive, so a handler sets it to
                // stop. After the early CloseBatch, the CloseBatch after the loop runs again and
                // any error it throws is swallowed.
                if (_progres.Cancel)
				{
					try
					{
						c1zip.CloseBatch();
					}
					catch (System.Exception ) { }

					break;
				}

                c1zip.Entries.Add(file);

                C1ZipEntry entry = c1zip.Entries[file];
                
                // Sends the compressed and uncompressed size of each added file through ZipPoruka.
                OnPoruka(string.Format("{0} zip {1} original {2}", file, entry.SizeCompressed, entry.SizeUncompressed));
			}
            try
            {
                c1zip.CloseBatch();
            }
            catch (Exception ex)
            {
                // After a cancel the batch has already been closed once, so an error from this
                // second close is not reported.
                if (!_progres.Cancel)
                    OnPoruka("Greška kod zipovanja: " + ex.Message);
            }
			
			OnFinish();

		}

		/// <summary>
		/// Unzip objekta fajlova u odredišni fajl
		/// </summary>
		/// <param name="source">Fajl za raspakirivanje</param>
		public void UnzipFile(object source)
		{
			// A property that is already filled is kept. Otherwise the ArrayList elements fill it,
			// and an argument of any other type throws InvalidCastException.
			if (_sourceFile.Length <= 0)
				SourceFile = (string)((ArrayList)source)[0];

			if (_destFolder.Length <= 0)
				DestFolder = (string)((ArrayList)source)[1];

			UnzipFile(_sourceFile, _destFolder);
		}

		/// <summary>
		/// Unzip
		/// </summary>
		/// <param name="source">Fajl za raspakirivanje</param>
		public void UnzipFile(string source, string dest)
		{
			C1ZipFile c1zip = new C1ZipFile(source);
            // A file that is not a zip is reported, OnFinish runs, and the method returns without
            // extracting anything.
            if (!C1ZipFile.IsZipFile(source))
            {
                OnPoruka(string.Format("Greška. Fajl '{0}' nije izpravan ili nije ZIP.", source));
                OnFinish();
                return;
            }

			c1zip.Progress += new C1.C1Zip.ZipProgressEventHandler(ZProgress);

            try
            {
				SourceFile = source;
                c1zip.OpenBatch();
			}

            catch (System.Exception ex)
            {
                OnPoruka(string.Format("Zip Fajl '{0}' nije izpravan. Greška kod otvaranja: {1}", source, ex.Message));
                OnFinish();
                return;
            }

			FileInfo sF = new FileInfo(SourceFile);


			// An empty or null destination falls back to the archive's own folder, for example
			// "C:\a\x.zip" extracts into "C:\a\".
			DestFolder = (dest == "" | dest == null ? sF.DirectoryName : dest);

            _progres.BrojFajla = 0;
            _progres.UkupnoFajlova = c1zip.Entries.Count;

			foreach (C1ZipEntry entry in c1zip.Entries)
			{
				// Resolving to a full path collapses ".." segments before the containment check.
				// Entries that land outside the folder are skipped with a message but still
				// counted in BrojFajla.
				string targetPath = Path.GetFullPath(_destFolder + entry.FileName);
				if (JeUFolderu(_destFolder, targetPath))
				{
					entry.Extract(targetPath);
				}
				else
				{
					OnPoruka(string.Format("Greška UnZip: '{0}' je izvan odredišnog foldera.", entry.FileName));
				}
                _progres.BrojFajla++;
                OnBrojFajla(_progres);

                // On cancel, an error from CloseBatch is reported and then rethrown.
                if(_progres.Cancel)
				{
					try
					{
						c1zip.CloseBatch();
					}
					catch (System.Exception ex)
					{
						OnPoruka("Greška UnZip: " + ex.Message);
						throw;
					}

					OnFinish();

					return;
				}

			}

			c1zip.CloseBatch();
			c1zip.Progress -= new C1.C1Zip.ZipProgressEventHandler(ZProgress);

			OnFinish();
		}

		/// <summary>
		/// A separator is appended to the base so a sibling such as "C:\out2\f" does not match
		/// "C:\out". The comparison ignores case.
		/// </summary>
		private static bool JeUFolderu(string folder, string fullPath)
		{
			string baseFull = Path.GetFullPath(folder);
			if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
				baseFull = baseFull + Path.DirectorySeparatorChar;

			return fullPath.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
		}

		#region "Zip stringa"
		/// <summary>
		/// The string is encoded by StreamWriter's default UTF-8 encoding and compressed through
		/// C1ZStreamWriter into a MemoryStream, and the buffer's contents after Flush are returned.
		/// </summary>
		public static byte[] ZipString(string str)
		{
			MemoryStream ms = new MemoryStream();

			StreamWriter sw = new StreamWriter(new C1ZStreamWriter(ms));
			sw.Write(str);
			sw.Flush();

			return ms.ToArray();
		}

		/// <summary>
		/// Returns null for a null buffer or for any failure while decompressing or reading.
		/// Otherwise it returns the decoded text.
		/// </summary>
		public static string UnZipString(byte[] buffer)
		{
            string str;

            if (buffer != null)
            {
                try
                {
                    str = new StreamReader(new C1ZStreamReader(new MemoryStream(buffer))).ReadToEnd();
                }
                catch (C1.C1Zip.ZLib.ZStreamException)
                {
                    str = null;
                }
                catch (System.Exception)
                {
                    str = null;
                }
            }
            else
            {
                return null;
            }
			return str;
		}
		#endregion

        #region "IDisposeable imlementacija"

        private bool disposed = false;
        private string _sourceFile = "";
        private string _destFile = "";
        private string _destFolder = "";

        public void Dispose()
        {
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.

            Dispose(false);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Whatever the argument, this only records that disposal happened and releases nothing.
        /// </summary>
        public void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                // Note disposing has been done.
                disposed = true;

            }
        }

        #endregion
    }

    /// <summary>
    /// Max starts at 100 and Value at 0. ZipFilesList and UnzipFile read Cancel after raising each
    /// per-file report.
    /// </summary>
    public class ZipEventArgs : EventArgs
    {
        public bool Cancel { get; set; }

        public long Value { get; set; }

        public long Max { get; set; }

        /// <summary>
        /// The count reaches UkupnoFajlova in both loops. ZipFilesList sets it before each file and
        /// UnzipFile raises it after each entry.
        /// </summary>
        public int BrojFajla { get; set; }

        public int UkupnoFajlova { get; set; }

        public ZipEventArgs()
        {
            Max = 100;

            Value = 0;
        }

        public string FileName { get; set; } 
    }

    
}
