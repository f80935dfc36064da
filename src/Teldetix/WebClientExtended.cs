/*
 * WebClient whose requests time out after a set number of seconds, plus a helper that posts a
 * DataContract-serialized object as XML and deserializes the reply.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Runtime.Serialization;

namespace Teldetix
{
	[DesignerCategory("Code")]
	public class WebClientExtended : WebClient
	{
		public int Timeout { get; set; } = 20;

		protected override WebRequest GetWebRequest(Uri address)
		{
			WebRequest request = base.GetWebRequest(address);
			// Timeout is in seconds while WebRequest.Timeout takes milliseconds, so the default 20
			// becomes 20000; a null request is returned untouched.
			if (request != null) request.Timeout = Timeout * 1000;
			return request;
		}

		public static T1 PostAsXml<T1, T2>(string url, T2 data) where T1 : class where T2 : class
		{
			MemoryStream dataStream = new MemoryStream();
			DataContractSerializer requestSerializer = new DataContractSerializer(typeof(T2));
			requestSerializer.WriteObject(dataStream, data);

			using(var client = new WebClientExtended())
			{
				ContractLinq.AssumeNotNull(client.Headers, null).Add("Content-Type", "application/xml");
				client.Timeout = 20;

				// UploadData sends a POST by default and blocks until the reply arrives; those
				// bytes are then deserialized as T1.
				byte[] ret = client.UploadData(url, dataStream.ToArray());
				ContractLinq.AssumeNotNull(ret, null);

				DataContractSerializer responseSerializer = new DataContractSerializer(typeof(T1));
				return (T1)ContractLinq.AssumeType<T1>(responseSerializer.ReadObject(new MemoryStream(ret)));
			}
		}
	}
}
