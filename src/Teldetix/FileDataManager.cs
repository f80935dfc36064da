using System;
using System.IO;
using System.Runtime.Serialization;

namespace Teldetix
{
    /// <summary>
    /// A data file in the add-in's folder (%APPDATA%\N'counter\program name), locked from opening
    /// until Dispose, so that it is read and rewritten as one step.
    /// </summary>
    public class FileDataManager : IDisposable
    {
        private readonly FileStream _stream;

        private FileDataManager(FileStream stream)
        {
            _stream = stream;
        }

        public static FileDataManager GetLockedFileStream(string fileName, FileAccess fileAccess)
        {
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                Constants.Global.CompanyName, AddIn.ProgramName);
            Directory.CreateDirectory(folder);
            return new FileDataManager(new FileStream(Path.Combine(folder, fileName), FileMode.OpenOrCreate, fileAccess, FileShare.None));
        }

        /// <summary>
        /// The stored value, or default when the file is empty.
        /// </summary>
        public T ReadData<T>()
        {
            if (_stream.Length == 0)
                return default(T);
            _stream.Position = 0;
            return (T)new DataContractSerializer(typeof(T)).ReadObject(_stream);
        }

        /// <summary>
        /// Replaces the stored value.
        /// </summary>
        public void WriteData<T>(T data)
        {
            _stream.SetLength(0);
            new DataContractSerializer(typeof(T)).WriteObject(_stream, data);
            _stream.Flush();
        }

        public void Dispose()
        {
            _stream.Dispose();
        }
    }
}
