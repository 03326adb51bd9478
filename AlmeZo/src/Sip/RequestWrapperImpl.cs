/*
 * Wraps a Microsoft.Rtc.Sip.Request behind IRequest; the method, its standard code and the request
 * URI are read from the wrapped request on every access.
 */
using AlmeZo.Sip;

namespace AlmeZo.Sip
{
    public class RequestWrapperImpl: MessageWrapperImpl, IRequest
    {
        public RequestWrapperImpl(Microsoft.Rtc.Sip.Request request):
            base(request)
        {
        }

        ~RequestWrapperImpl()
        {
        }

        public int StandardMethod
        {
            get { return (int)RawData.StandardMethod; }
        }

        public string Method
        {
            get { return RawData.Method; }
        }

        public string RequestUri
        {
            get { return RawData.RequestUri; }
        }   

        new public Microsoft.Rtc.Sip.Request RawData
        {
            // Hides the base RawData with the request type; the cast throws InvalidCastException
            // unless the base object is a Request.
            get { return (Microsoft.Rtc.Sip.Request)base.RawData; }
        }   
    }
}
