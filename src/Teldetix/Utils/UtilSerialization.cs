using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace Teldetix.Utils
{
	public static class UtilSerialization
	{
		public static string SerializeDataContract<T>(T data)
		{
			using (var writer = new StringWriter())
			{
				using (var xmlWriter = XmlWriter.Create(writer))
					new DataContractSerializer(typeof(T)).WriteObject(xmlWriter, data);
				return writer.ToString();
			}
		}

		public static T DeserializeDataContract<T>(string data)
		{
			using (var reader = XmlReader.Create(new StringReader(data)))
				return (T)new DataContractSerializer(typeof(T)).ReadObject(reader);
		}
	}
}
