/*
 * Loads a profile of type TProfile from an encrypted file. The file is decrypted with Rijndael
 * into a plaintext copy beside it, and XmlSerializer reads that copy. The subclass's
 * ConvertToDataStructure then turns the result into internal structures, and the copy is deleted.
 * ReadIn is the public way in; it stores the path and a fresh profile in fields that Read and
 * DecryptFile share. Open streams also live in fields, so a failure part way or Dispose can
 * release whatever is still open.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace EVTEVO.P306Tool.SupportFiles
{
    /// <summary>
    /// Class to read Profiles; each tool names its profile type and how it is checked.
    /// </summary>
    public abstract class ReadXML<TProfile> : IDisposable where TProfile : class, new()
    {
        #region Data Members
        string filePath;
        TProfile profile;
        StreamReader reader;
        FileStream fsCrypt;
        CryptoStream cs;
        FileStream fsOut;
        #endregion

        #region Constructor
        protected ReadXML()
        {

        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns a default new TProfile when the file does not exist, and null when any step of
        /// reading fails, so callers must handle both outcomes.
        /// </summary>
        public TProfile ReadIn(string _filePath)
        {
            filePath = _filePath;
            profile = new TProfile();
            Read();
            return profile;
        }

        private void Read()
        {
            if (File.Exists(filePath))
            {
                // The temporary name keeps the folder and extension, e.g. profiles\a.xml becomes
                // profiles\aTemp.xml.
                string tempFileNameNoDirectory = Path.ChangeExtension(filePath, null) + "Temp" + Path.GetExtension(filePath);
                try
                {
                    //Decrypt the file to a temporary file so we can read the XML
                    DecryptFile(filePath, tempFileNameNoDirectory);

                    XmlSerializer s = new XmlSerializer(typeof(TProfile));
                    reader = new StreamReader(tempFileNameNoDirectory);
                    profile = (TProfile)s.Deserialize(reader);
                    //Will convert back to internal data Structures
                    ConvertToDataStructure(profile);
                    reader.Dispose();
                    reader.Close();
                }
                catch
                {
                    // Failures in decryption, malformed XML or ConvertToDataStructure all land
                    // here. The reader is released if it was opened and the result becomes null
                    // instead of an exception.
                    if (reader != null)
                    {
                        reader.Dispose();
                        reader.Close();
                    }
                    profile = null;
                }
                //Delete the temporary file (i.e. the un-encrypted version of our profile), since we dont want (need) this file laying around
                File.Delete(tempFileNameNoDirectory);
            }
        }

        /// <summary>
        /// Builds the profile's device layout, which throws for a profile that does not fit it.
        /// </summary>
        protected abstract void ConvertToDataStructure(TProfile _profile);

        /// <summary>
        /// The key is the UTF-16 bytes of the password, two per character, and the same array
        /// serves as both key and IV. It must match the derivation in WriteXML.EncryptFile, or
        /// saved profiles cannot be read back.
        /// </summary>
        private void DecryptFile(string inputFile, string outputFile)
        {
            try
            {
                string password = "CHANGEME";
                UnicodeEncoding UE = new UnicodeEncoding();
                byte[] key = UE.GetBytes(password);

                fsCrypt = new FileStream(inputFile, FileMode.Open);

                RijndaelManaged RMCrypto = new RijndaelManaged();

                //do the opposite of encripting

                cs = new CryptoStream(fsCrypt, RMCrypto.CreateDecryptor(key, key), CryptoStreamMode.Read);
                fsOut = new FileStream(outputFile, FileMode.Create);

                int data;
                // ReadByte returns -1 at end of stream, and the CryptoStream strips the final
                // block's padding. A wrong key typically surfaces as a CryptographicException when
                // that padding is checked.
                while ((data = cs.ReadByte()) != -1)
                {
                    fsOut.WriteByte((byte)data);
                }
                fsOut.Close();
                fsOut = null;

                cs.Close();
                cs = null;

                fsCrypt.Close();
                fsCrypt = null;

            }
            catch (ObjectDisposedException ode)
            {
                // Both handlers rethrow as a plain Exception carrying the original message and
                // inner exception; Read catches it either way.
                throw new Exception(ode.Message, ode.InnerException);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e.InnerException);
            }
            finally
            {
                // On failure this releases whichever streams were opened, so the temporary file is
                // no longer held open when Read deletes it.
                if (fsOut != null)
                {
                    fsOut.Dispose();
                    fsOut = null;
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
            }
        }

        #endregion

        #region Deconstructor
        
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (fsOut != null)
                {
                    fsOut.Dispose();
                    fsOut = null;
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

                if (reader != null)
                {
                    reader.Dispose();
                    reader = null;
                }
            }
        }

        #endregion
    }
}
