/*
 * Wraps a single FileStream opened for writing, which is replaced at each roll-over. Write checks
 * the size before every write, and RollOver closes, renames and reopens the file. Reading, seeking
 * and setting the length are not supported, and disposing releases the current file.
 */
using System;
using System.IO;

namespace EVTEVO.Logger
{
    /// <summary>
    /// A file stream that rolls over when a write would take the file past maxBytes: the file
    /// becomes path.1, path.1 becomes path.2 and so on, keeping at most the given number of
    /// backups, and writing starts again in an empty file.
    /// </summary>
    public class FileStreamWithBackup : Stream
    {
        private string path;
        private long maxBytes;
        private int backups;
        private FileMode mode;
        private FileStream file;

        public FileStreamWithBackup(string path, long maxBytes, int backups, FileMode mode)
        {
            this.path = path;
            this.maxBytes = maxBytes;
            this.backups = backups;
            this.mode = mode;
            file = new FileStream(path, mode, FileAccess.Write, FileShare.Read);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            // An empty file is never rolled, so a single write larger than maxBytes still lands in
            // a file of its own. Example: maxBytes 100, file at 90, count 20 gives 110 > 100, so
            // the roll-over happens first.
            if (file.Length > 0 && file.Length + count > maxBytes)
            {
                RollOver();
            }
            file.Write(buffer, offset, count);
        }

        private void RollOver()
        {
            file.Close();
            // Works from the oldest slot down so nothing is overwritten. With backups 3: path.3 is
            // deleted, path.2 moves to path.3, path.1 to path.2, and path to path.1.
            for (int i = backups; i > 0; i--)
            {
                string older = path + "." + i;
                string newer = i == 1 ? path : path + "." + (i - 1);
                if (File.Exists(older))
                {
                    File.Delete(older);
                }
                if (File.Exists(newer))
                {
                    File.Move(newer, older);
                }
            }
            // Reopens path with the constructor's mode; when backups is at least 1, the previous
            // contents now live in path.1.
            file = new FileStream(path, mode, FileAccess.Write, FileShare.Read);
        }

        public override bool CanRead { get { return false; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return true; } }
        /// <summary>
        /// Length and Position describe only the current file, not its backups.
        /// </summary>
        public override long Length { get { return file.Length; } }

        public override long Position
        {
            get { return file.Position; }
            set { throw new NotSupportedException(); }
        }

        public override void Flush()
        {
            file.Flush();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                file.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
