// Stand-in for the IRS GetRawString web service client: not the real service client. The real
// service is a server we cannot have; this client posts the request's raw string, with the routing
// code, taxpayer number and user as headers, to Endpoint.Address over plain HTTP and returns the
// answer's body as the raw response string. The address defaults to the IRSServiceAddress setting
// (appSettings) or http://127.0.0.1:8090/GetRawString; callers point it at their own endpoint.
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.Text;

namespace InterestNet
{
    public class UserSecurityContextType
    {
        public string UserSystemTxt { get; set; }
        public string UserId { get; set; }
        public string AuthenticationSystemTxt { get; set; }
        public string AuthenticationApplicationTxt { get; set; }
        public string AuthenticationTransactionTxt { get; set; }
        public string AuthenticationTaxpayerIdentificationNum { get; set; }
        public string SystemTs { get; set; }
        public string SecuritySourceAddressTxt { get; set; }
    }

    public class InfrastructureContextHeaderType
    {
        public string version { get; set; }
        public UserSecurityContextType UserSecurityContext { get; set; }
    }

    public class SourceSystemDetailType
    {
        public string SourceSystemNm { get; set; }
        public string SourceSystemTs { get; set; }
    }

    public class BusinessContextHeaderType
    {
        public SourceSystemDetailType SourceSystemDetail { get; set; }
    }

    public class SimpleTaxpayerType
    {
        public string TaxpayerIdentificationNum { get; set; }
    }

    public class ServiceRoutingDetailType
    {
        public string ServiceIDRSRoutingCd { get; set; }
    }

    public class GetRawStringType
    {
        public SimpleTaxpayerType SimpleTaxpayer { get; set; }
        public string RawRequestString { get; set; }
        public string Priority { get; set; }
        public string Timeout { get; set; }
        public string version { get; set; }
        public ServiceRoutingDetailType ServiceRoutingDetail { get; set; }
    }

    public class GetRawStringResponseType
    {
        public string RawResponseString { get; set; }
    }

    /// <summary>The address the client sends to.</summary>
    public class GetRawStringEndpoint
    {
        public EndpointAddress Address { get; set; }
    }

    public class GetRawStringPortTypeClient
    {
        public GetRawStringPortTypeClient()
        {
            Endpoint = new GetRawStringEndpoint();
            Endpoint.Address = new EndpointAddress(ConfigurationManager.AppSettings["IRSServiceAddress"] ?? "http://127.0.0.1:8090/GetRawString");
        }

        public GetRawStringEndpoint Endpoint { get; private set; }

        /// <summary>
        /// Posts the raw request string and returns the answer. A failed request throws the
        /// WebException, as the service call would throw its fault.
        /// </summary>
        public GetRawStringResponseType GetRawString(ref InfrastructureContextHeaderType infrastructureContextHeader, ref BusinessContextHeaderType businessContextHeader, GetRawStringType request)
        {
            HttpWebRequest http = (HttpWebRequest)WebRequest.Create(Endpoint.Address.Uri);
            http.Method = "POST";
            http.ContentType = "text/plain; charset=utf-8";
            http.Proxy = null;
            int seconds;
            http.Timeout = int.TryParse(request.Timeout, out seconds) && seconds > 0 ? seconds * 1000 : 60000;
            if (request.ServiceRoutingDetail != null)
                http.Headers["X-Routing-Code"] = request.ServiceRoutingDetail.ServiceIDRSRoutingCd ?? "";
            if (request.SimpleTaxpayer != null)
                http.Headers["X-Taxpayer-Id"] = request.SimpleTaxpayer.TaxpayerIdentificationNum ?? "";
            if (infrastructureContextHeader != null && infrastructureContextHeader.UserSecurityContext != null)
                http.Headers["X-User-Id"] = infrastructureContextHeader.UserSecurityContext.UserId ?? "";
            byte[] body = Encoding.UTF8.GetBytes(request.RawRequestString ?? "");
            http.ContentLength = body.Length;
            using (Stream s = http.GetRequestStream())
            {
                s.Write(body, 0, body.Length);
            }
            using (HttpWebResponse response = (HttpWebResponse)http.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return new GetRawStringResponseType { RawResponseString = reader.ReadToEnd() };
            }
        }
    }
}
