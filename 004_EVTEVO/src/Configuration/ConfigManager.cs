using System;
using System.Text;
using System.Xml.Schema;
using System.Runtime.Serialization;
using System.IO;
using System.Xml.Serialization;

namespace EVTEVO.Configuration
{
	[Serializable()]
	public class ConfigManager
	{
		private Config _config;
		private string _configfilepath;

		/// <summary>
        /// This method initialize and loads the specified config file into memory.
		/// </summary>
		/// <param name="ConfigFilePath"></param>
		public ConfigManager(string ConfigFilePath)
		{
			//remember the filename
			_configfilepath = ConfigFilePath;

			//Load the file into mem
			this.DeserializeConfigFile(ConfigFilePath);
		}

        /// <summary>
        /// This method Initialized the manager but does not load the config file.
        /// </summary>
        public ConfigManager()
        {
            _config = new Config();
        }

        /// <summary>
        /// This method Initialized the manager with a specified config, as opposed to loading one from the file.
        /// </summary>
        public ConfigManager(Config config)
        {
            _config = config;
        }

        /// <summary>
        /// Gets the underlying Config structure.
        /// </summary>
        public Config AppConfig
        {
            get
            {
                return _config;
            }
        }
		/// <summary>
        /// Saves the file to the cached file path.  
		/// </summary>
		public void SaveAppConfig()
		{
			// _configfilepath is null, not empty, for managers built without a path. In that case
			// this test passes, and the failure surfaces from serialization instead of this
			// message.
			if(_configfilepath != String.Empty)
				this.SerializeConfigFile(_configfilepath);
			else
				throw new Exception("This is a new config file so you must pass the file path to the SaveAppConfig method.");
		}
		/// <summary>
		/// Saves the file to a file path.  The cached file path will be updated
		/// to the passed file path.
		/// </summary>
		/// <param name="filename"></param>
		public void SaveAppConfig(string filename)
		{
			//remember the filename
			_configfilepath = filename;

			//write the file
			this.SerializeConfigFile(filename);
		}
		/// <summary>
		/// This method saves the file to the stored filepath
		/// </summary>
		/// <param name="newConfig"></param>
		public void SaveAppConfig(Config newConfig)
		{
			//Save the cached file
			if(_configfilepath != String.Empty)
			{
				//save the new config
				_config = newConfig;
				this.SerializeConfigFile(_configfilepath);
			}
			else
				throw new Exception("This is a new config file so you must pass the file path to the SaveAppConfig method.");
		}

		/// <summary>
		/// SerializesConfigFile
		/// </summary>
		/// <param name="filename"></param>
		private void SerializeConfigFile(string filename) {
			try
			{
				//serialize the file
				XmlSerializer xmlSerial = new XmlSerializer(typeof(Config));

				FileInfo Info = new FileInfo(filename);
				if (!Info.Directory.Exists)
				{
					Info.Directory.Create();
				}

				// The writer is closed only on success. If Serialize throws, the file handle stays
				// open until it is collected.
				StreamWriter writer = new StreamWriter(filename);
				xmlSerial.Serialize(writer, _config);
				writer.Close();
			}
			catch (Exception ex)
			{
				// Any failure, including a failure to create the directory, is rethrown as
				// SerializationException carrying only the message.
				throw new SerializationException("Unable to serialize the config file! " + ex.Message);
			}
		}
		/// <summary>
		/// DeserializeConfigFile
		/// </summary>
		/// <param name="filename"></param>
		private void DeserializeConfigFile(string filename) {
			FileInfo Info = new FileInfo(filename);
			if (!Info.Exists)
			{
				// A missing file raises FileNotFoundException outside the catch below, so it is
				// not wrapped as SerializationException.
				throw new FileNotFoundException();
			}

			System.Xml.XmlReader xmlReader = null;
			StreamReader reader = null;
			try
			{
				//deserialize the file
				XmlSerializer xmlSerial = new XmlSerializer(typeof(Config));
				reader = new StreamReader(Info.FullName);
				xmlReader = System.Xml.XmlReader.Create(reader);
				_config = (Config)xmlSerial.Deserialize(xmlReader);
			}
			catch (Exception ex)
			{
				throw new SerializationException("Unable to deserialize the config file! " + ex.Message);
			}
			finally
			{
				if (xmlReader != null) xmlReader.Close();
				if (reader != null) reader.Close();
			}
		}

		/// <summary>
		/// Serialize the config class out to an XML string.
		/// </summary>
        /// <param name="config"></param>
		/// <returns></returns>
		public static string SerializeConfigToXMLString( Config config ) 
		{
			try
			{
				string xmlString = null;

				//serialize the file
				MemoryStream ms = new MemoryStream();

				XmlSerializer xmlSerial = new XmlSerializer(typeof(Config));
				System.Xml.XmlTextWriter tWriter = new System.Xml.XmlTextWriter(ms, System.Text.Encoding.UTF8);

				xmlSerial.Serialize(tWriter, config);

				// The XML comes from the writer's stream, which is the same MemoryStream that was
				// passed in.
				ms = (MemoryStream)tWriter.BaseStream;
				xmlString = UTF8ByteArrayToString(ms.ToArray());

				return xmlString;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Serialize the config class out to an XML string.
		/// </summary>
		/// <param name="config"></param>
		/// <returns></returns>
		public static string SerializeConfigToXMLString<T>(ConfigExtended<T> config)
		{
			try
			{
				string xmlString = null;

				//serialize the file
				MemoryStream ms = new MemoryStream();

				XmlSerializer xmlSerial = new XmlSerializer(typeof(ConfigExtended<T>));
				System.Xml.XmlTextWriter tWriter = new System.Xml.XmlTextWriter(ms, System.Text.Encoding.UTF8);
				tWriter.Formatting = System.Xml.Formatting.Indented;

				xmlSerial.Serialize(tWriter, config);

				ms = (MemoryStream)tWriter.BaseStream;
				xmlString = UTF8ByteArrayToString(ms.ToArray());

				return xmlString;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
        /// Deserializes a ConfigXML string to a config object.
		/// </summary>
		/// <param name="ConfigXML"></param>
		/// <returns></returns>
		public static Config DeserializeConfigXML(string ConfigXML)
		{
			XmlSerializer xmlSerial = new XmlSerializer(typeof(Config));

			MemoryStream ms = new MemoryStream(StringToUTF8ByteArray(ConfigXML));
			System.Xml.XmlTextWriter tWriter = new System.Xml.XmlTextWriter(ms, System.Text.Encoding.UTF8);

			// Deserialization reads the byte stream directly. The XmlTextWriter created just above
			// is not used in the read.
			return (Config)xmlSerial.Deserialize(ms);
		}

		/// <summary>
		/// Deserializes a ConfigXML string to a config object.
		/// </summary>
		/// <param name="ConfigXML"></param>
		/// <returns></returns>
		public static ConfigExtended<T> DeserializeConfigXML<T>(string ConfigXML)
		{
			XmlSerializer xmlSerial = new XmlSerializer(typeof(ConfigExtended<T>));

			MemoryStream ms = new MemoryStream(StringToUTF8ByteArray(ConfigXML));
			System.Xml.XmlTextWriter tWriter = new System.Xml.XmlTextWriter(ms, System.Text.Encoding.UTF8);

			return (ConfigExtended<T>)xmlSerial.Deserialize(ms);
		}

		private static byte[] StringToUTF8ByteArray(string pXmlString)
		{
			System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
			byte[] byteArray = encoding.GetBytes(pXmlString);
			return byteArray;
		}

		private static string UTF8ByteArrayToString(byte[] characters)
		{
			System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
			string constructedString = encoding.GetString(characters);
			return (constructedString);
		}
	}
}
