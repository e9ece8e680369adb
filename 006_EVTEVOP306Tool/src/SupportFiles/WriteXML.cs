/*
 * Saves a profile to disk in the encrypted form that ReadXML reads back. The constructor does the
 * whole job. Write serializes the profile with XmlSerializer into a plaintext temporary file
 * beside the target. EncryptFile copies that file through a Rijndael CryptoStream into the target
 * path, and then the temporary file is deleted. Streams are held in fields so Dispose can release
 * any left open when a step throws.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace EVTEVO.P306Tool.SupportFiles
{
    /// <summary>
    /// Class to Write Profile in XML format
    /// </summary>
    public class WriteXML<TProfile> : IDisposable
    {
        #region Data Members
        TProfile profile;
        string filePath;
        TextWriter writer;
        FileStream fsCrypt;
        FileStream fsIn;
        CryptoStream cs;
        #endregion

        #region Constructor
        /// <summary>
        /// Writing happens during construction, so a failure surfaces as an exception from the
        /// constructor itself.
        /// </summary>
        public WriteXML(TProfile _profile, string _filepath)
        {
            profile = _profile;
            filePath = _filepath;
            Write();
        }
        #endregion

        #region Methods
        private void Write()
        {
            // filePath needs a directory part for GetDirectoryName to return one; missing folders
            // are created before any file is opened.
            DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(filePath));
            if (!dir.Exists)
            {
                dir.Create();
            }
            try
            {
                // Uses the same naming as ReadXML, e.g. profiles\a.xml gives profiles\aTemp.xml.
                string tempFileNameNoDirectory = Path.ChangeExtension(filePath, null) + "Temp" + Path.GetExtension(filePath);
                XmlSerializer s = new XmlSerializer(typeof(TProfile));
                writer = new StreamWriter(tempFileNameNoDirectory);
                s.Serialize(writer, profile);
                writer.Dispose();
                writer.Close();

                EncryptFile(tempFileNameNoDirectory, filePath);

                File.Delete(tempFileNameNoDirectory);
            }
            // The writer is released on any failure, and the error goes on to the caller, which
            // tells the user.
            catch
            {
                if (writer != null)
                {
                    writer.Dispose();
                    writer.Close();
                }
                throw;
            }
        }

        /// <summary>
        /// Key and IV are the same UTF-16 password bytes as in ReadXML.DecryptFile; changing either
        /// side alone makes saved profiles unreadable. outputFile is created or truncated before
        /// encryption starts.
        /// </summary>
        private void EncryptFile(string inputFile, string outputFile)
        {
            try
            {
                string password = "CHANGEME";
                UnicodeEncoding UE = new UnicodeEncoding();
                byte[] key = UE.GetBytes(password);

                // Create a CryptoStream using the FileStream 
                // and the passed key and initialization vector (IV).

                string cryptFile = outputFile;
                fsCrypt = new FileStream(cryptFile, FileMode.Create);

                RijndaelManaged RMCrypto = new RijndaelManaged();
                cs = new CryptoStream(fsCrypt, RMCrypto.CreateEncryptor(key, key), CryptoStreamMode.Write);

                fsIn = new FileStream(inputFile, FileMode.Open);
                int data;
                while ((data = fsIn.ReadByte()) != -1)
                {
                    cs.WriteByte((byte)data);
                }

                // Close the streams.
                fsIn.Close();
                fsIn = null;

                // Closing the CryptoStream writes the final padded block, so the output is
                // complete only after this call.
                cs.Close();
                cs = null;

                fsCrypt.Close();
                fsCrypt = null;

            }
            catch (ObjectDisposedException ode)
            {
                // Rethrown as a plain Exception; Write's catch then releases the writer and passes
                // it on.
                throw new Exception(ode.Message, ode.InnerException);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e.InnerException);
            }
        }

        #endregion

        #region Deconstructors
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// EncryptFile has no finally, so streams left open by a failure stay in their fields until
        /// this runs.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (fsIn != null)
                {
                    fsIn.Dispose();
                    fsIn = null;
                }

                if (cs != null)
                {
                    cs.Dispose();
                    cs = null;
                }

                if (fsCrypt != null)
                {
                    fsCrypt.Dispose();
                    fsCrypt = null;
                }

                if (writer != null)
                {
                    writer.Dispose();
                    writer = null;
                }
            }
        }
        #endregion
    }
}
