using System.IO;
using System.Net;
using System.ServiceModel;
using Teldetix.Contracts;

namespace Teldetix
{
    /// <summary>
    /// Client of the product's web API. Its base address is the body of the pointer URL, read once.
    /// An HTTP 4xx answer means the server refused the item and becomes a FaultException; any
    /// other failure is passed on as it is.
    /// </summary>
    public class WebApiClient
    {
        public static readonly WebApiClient Instance = new WebApiClient();

        private string _baseAddress;

        private WebApiClient()
        {
        }

        public SendFeedbackResponse SendFeedback(Feedback feedback)
        {
            return Post<SendFeedbackResponse, Feedback>("SendFeedback", feedback);
        }

        public SendFeedbackResponse SendBugReport(BugReport bugReport)
        {
            return Post<SendFeedbackResponse, BugReport>("SendBugReport", bugReport);
        }

        public UpdateValues GetUpdateValues(UpdateValuesRequest request)
        {
            return Post<UpdateValues, UpdateValuesRequest>("GetUpdateValues", request);
        }

        private T1 Post<T1, T2>(string method, T2 data) where T1 : class where T2 : class
        {
            try
            {
                return WebClientExtended.PostAsXml<T1, T2>(BaseAddress + method, data);
            }
            catch (WebException ex) when ((int?)(ex.Response as HttpWebResponse)?.StatusCode / 100 == 4)
            {
                using (var reader = new StreamReader(ex.Response.GetResponseStream()))
                    throw new FaultException(reader.ReadToEnd());
            }
        }

        private string BaseAddress
        {
            get
            {
                if (_baseAddress == null)
                {
                    using (var client = new WebClientExtended())
                        _baseAddress = client.DownloadString(Constants.WebUrls.WebApiServiceUrlPointer).Trim();
                }
                return _baseAddress;
            }
        }
    }
}
