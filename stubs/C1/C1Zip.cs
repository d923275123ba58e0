// Stand-in for ComponentOne C1.C1Zip (not served here), as far as Util/Zip.cs uses it, built on
// System.IO.Compression: zip archives through ZipArchive, the string streams through DeflateStream.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace C1.C1Zip
{
    public delegate void ZipProgressEventHandler(object sender, ZipProgressEventArgs e);

    public class ZipProgressEventArgs : EventArgs
    {
        internal ZipProgressEventArgs(string fileName, long position, long length)
        {
            FileName = fileName;
            Position = position;
            FileLengthLong = length;
        }

        public string FileName { get; }
        public long Position { get; }
        public long FileLengthLong { get; }
    }

    public class ZipFileException : Exception
    {
        public ZipFileException(string message, Exception inner = null) : base(message, inner) { }
    }

    /// <summary>A zip file on disk. Entries are written at once; OpenBatch/CloseBatch only bracket a run of them.</summary>
    public class C1ZipFile
    {
        private readonly string _putanja;

        public event ZipProgressEventHandler Progress;

        /// <summary>Opens an existing zip file, or makes a new empty one when the file is missing.</summary>
        public C1ZipFile(string fileName)
        {
            _putanja = fileName;
            if (!File.Exists(fileName))
            {
                using (ZipFile.Open(fileName, ZipArchiveMode.Create)) { }
            }
            Entries = new C1ZipEntryCollection(this);
            Entries.Osvezi();
        }

        internal string Putanja => _putanja;

        public C1ZipEntryCollection Entries { get; }

        public static bool IsZipFile(string fileName)
        {
            try
            {
                using (var z = ZipFile.OpenRead(fileName)) { return z.Entries != null; }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void OpenBatch()
        {
            Entries.Osvezi();
        }

        public void CloseBatch()
        {
            Entries.Osvezi();
        }

        internal void OnProgress(string ime, long pozicija, long duzina)
        {
            Progress?.Invoke(this, new ZipProgressEventArgs(ime, pozicija, duzina));
        }
    }

    public class C1ZipEntryCollection : IEnumerable
    {
        private readonly C1ZipFile _zip;
        private List<C1ZipEntry> _stavke = new List<C1ZipEntry>();

        internal C1ZipEntryCollection(C1ZipFile zip)
        {
            _zip = zip;
        }

        internal void Osvezi()
        {
            try
            {
                using (var z = ZipFile.OpenRead(_zip.Putanja))
                    _stavke = z.Entries.Select(e => new C1ZipEntry(_zip, e.FullName, e.CompressedLength, e.Length)).ToList();
            }
            catch (InvalidDataException ex)
            {
                throw new ZipFileException(ex.Message, ex);
            }
        }

        public int Count => _stavke.Count;

        /// <summary>Looks an entry up by its name in the archive, or by the file name of a full path.</summary>
        public C1ZipEntry this[string name]
        {
            get
            {
                return _stavke.FirstOrDefault(e => string.Equals(e.FileName, name, StringComparison.OrdinalIgnoreCase))
                       ?? _stavke.FirstOrDefault(e => string.Equals(e.FileName, Path.GetFileName(name), StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <summary>Adds a file under its own name (no folder), replacing an entry of that name.</summary>
        public void Add(string fileName)
        {
            var ime = Path.GetFileName(fileName);
            var duzina = new FileInfo(fileName).Length;
            // Progress is raised only twice for each file: before, with position 0, and after,
            // with the full length. The library reports the position as compression goes on.
            _zip.OnProgress(fileName, 0, duzina);
            try
            {
                using (var z = ZipFile.Open(_zip.Putanja, ZipArchiveMode.Update))
                {
                    z.GetEntry(ime)?.Delete();
                    z.CreateEntryFromFile(fileName, ime, CompressionLevel.Optimal);
                }
            }
            catch (InvalidDataException ex)
            {
                throw new ZipFileException(ex.Message, ex);
            }
            _zip.OnProgress(fileName, duzina, duzina);
            Osvezi();
        }

        public IEnumerator GetEnumerator() => _stavke.ToList().GetEnumerator();
    }

    public class C1ZipEntry
    {
        private readonly C1ZipFile _zip;

        internal C1ZipEntry(C1ZipFile zip, string fileName, long compressed, long uncompressed)
        {
            _zip = zip;
            FileName = fileName;
            SizeCompressed = compressed;
            SizeUncompressed = uncompressed;
        }

        public string FileName { get; }
        public long SizeCompressed { get; }
        public long SizeUncompressed { get; }

        public void Extract(string destFileName)
        {
            var folder = Path.GetDirectoryName(destFileName);
            if (!string.IsNullOrEmpty(folder)) Directory.CreateDirectory(folder);
            // As in Add, progress comes only at the start and the end of the extraction.
            _zip.OnProgress(FileName, 0, SizeUncompressed);
            using (var z = ZipFile.OpenRead(_zip.Putanja))
                z.GetEntry(FileName).ExtractToFile(destFileName, true);
            _zip.OnProgress(FileName, SizeUncompressed, SizeUncompressed);
        }
    }

    /// <summary>
    /// A write-only stream that compresses what is written into the base stream. Each Flush writes
    /// the whole compressed text again from where the stream started, so the base stream always holds
    /// a complete compressed block.
    /// </summary>
    public class C1ZStreamWriter : Stream
    {
        private readonly Stream _osnova;
        private readonly long _pocetak;
        private readonly MemoryStream _podaci = new MemoryStream();

        public C1ZStreamWriter(Stream baseStream)
        {
            _osnova = baseStream;
            _pocetak = baseStream.CanSeek ? baseStream.Position : 0;
        }

        /// <summary>
        /// Written bytes only collect in memory, and nothing reaches the base stream until Flush or
        /// Dispose compresses all of them again from scratch.
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count) => _podaci.Write(buffer, offset, count);

        public override void Flush()
        {
            // On a base stream that cannot seek, Flush and Dispose return at once, so that stream
            // gets no data at all; the library's writer compresses into any writable stream.
            if (!_osnova.CanSeek) return;
            _osnova.Position = _pocetak;
            _osnova.SetLength(_pocetak);
            using (var d = new DeflateStream(_osnova, CompressionMode.Compress, true))
                _podaci.WriteTo(d);
            _osnova.Flush();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Flush();
            base.Dispose(disposing);
        }

        public override bool CanRead => false;
        public override bool CanSeek => false;
        public override bool CanWrite => true;
        public override long Length => _podaci.Length;
        public override long Position { get => _podaci.Length; set => throw new NotSupportedException(); }
        public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
    }

    /// <summary>A read-only stream that decompresses what C1ZStreamWriter wrote.</summary>
    public class C1ZStreamReader : Stream
    {
        private readonly DeflateStream _d;

        public C1ZStreamReader(Stream baseStream)
        {
            _d = new DeflateStream(baseStream, CompressionMode.Decompress);
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            try
            {
                return _d.Read(buffer, offset, count);
            }
            catch (InvalidDataException ex)
            {
                throw new ZLib.ZStreamException(ex.Message);
            }
        }

        public override bool CanRead => true;
        public override bool CanSeek => false;
        public override bool CanWrite => false;
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public override void Flush() { }
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
        public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
    }
}

namespace C1.C1Zip.ZLib
{
    public class ZStreamException : Exception
    {
        public ZStreamException(string message) : base(message) { }
    }
}
