using System;
using System.IO;
using System.Runtime.InteropServices;

namespace EVTEVO.Audio
{
    /// <summary>
    /// Metadata editor for Vorbis files
    /// </summary>
    /// <remarks>
    /// File metadata (Comments) describing the audio content is stored in the 
    /// header of Vorbis files.  This class provides members for creating,
    /// modifying, and copying them.
    /// </remarks>
    public class VorbisMetadata : IDisposable
    {
        /// <summary>
        /// Opaque pointer to MetaEditor object
        /// </summary>
        HandleRef editorHandle;

        /// <summary>
        /// Open() proxy
        /// </summary>
        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr javsaudio_metaeditor_vorbis_open(string filename);

        /// <summary>
        /// Close() proxy
        /// </summary>
        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void javsaudio_metaeditor_close(HandleRef editor);

        /// <summary>
        /// AddComment() proxy
        /// </summary>
        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern void javsaudio_metaeditor_add_comment(
            HandleRef editor, string comment_type, string comment);

        /// <summary>
        /// Write() proxy
        /// </summary>
        [DllImport("javsaudio.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int javsaudio_metaeditor_write(HandleRef editor, string output_filename);

        /// <summary>
        /// Default constructor<br />
        /// </summary>
        public VorbisMetadata()
        { }

        /// <summary>
        /// Constructor that opens a file<br />
        /// </summary>
        public VorbisMetadata(string fileName)
        {
            // Throws the same exceptions as Open, so an instance built this way always holds an
            // open handle.
            Open(fileName);
        }

        /// <summary>
        /// Open a Vorbis file<br />
        /// </summary>
        /// <remarks>
        /// Throws FileLoadException if the requested file exists, but can't be opened.
        /// Throws FileNotFoundException if the requested file can't be found.
        /// </remarks>
        public void Open(string fileName)
        {
            IntPtr handle = javsaudio_metaeditor_vorbis_open(fileName);
            if (handle == IntPtr.Zero)
            {
                // Checked only after the native open fails, so the exception type tells a missing
                // file from one the library could not load. A null name counts as missing because
                // File.Exists returns false for it.
                if (File.Exists(fileName))
                    throw new FileLoadException("The specified file was present but was unable to be loaded", fileName);
                else
                    throw new FileNotFoundException("The specified file was not found", fileName);
            }
            // HandleRef keeps this object reachable until each native call that receives it
            // returns.
            editorHandle = new HandleRef(this, handle);
        }

        /// <summary>
        /// Close the current Vorbis file<br />
        /// </summary>
        public void Close()
        {
            javsaudio_metaeditor_close(editorHandle);
            // Zeroing the handle makes a later Dispose skip the native close, so Close followed by
            // Dispose closes only once.
            editorHandle = new HandleRef(this, IntPtr.Zero);
        }

        /// <summary>
        /// Add a comment to the current Vorbis file<br />
        /// </summary>
        public void AddComment(string commentType, string Comment)
        {
            javsaudio_metaeditor_add_comment(editorHandle, commentType, Comment);
        }

        /// <summary>
        /// Write modifications to a Vorbis file<br />
        /// </summary>
        public int Write(string fileName)
        {
            int length = javsaudio_metaeditor_write(editorHandle, fileName);
            // The native write signals failure with any negative value. Zero and above are passed
            // through to the caller.
            if (length < 0)
                throw new AccessViolationException("Unable to write output file " + fileName);
            return length;
        }

        /// <summary>
        /// Dispose of a Vorbis file<br />
        /// </summary>
        public void Dispose()
        {
            // A zero handle means the editor was never opened or was already closed, so Dispose
            // can be called repeatedly.
            if (editorHandle.Handle != IntPtr.Zero)
                Close();
        }
    }
}
