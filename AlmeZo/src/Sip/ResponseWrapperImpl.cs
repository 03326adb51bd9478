/*
 * Wraps a Microsoft.Rtc.Sip.Response behind IResponse; the reason phrase and status values are
 * read from the wrapped response on each access, and StatusCode writes through to it.
 */
using AlmeZo.Sip;

namespace AlmeZo.Sip
{
    public class ResponseWrapperImpl: MessageWrapperImpl, IResponse
    {
        public ResponseWrapperImpl(Microsoft.Rtc.Sip.Response response):
            base(response)
        {
        }

        ~ResponseWrapperImpl()
        {
        }

        public string ReasonPhrase
        {
            get { return RawData.ReasonPhrase; }
        }

        public int StatusClass
        {
            get { return RawData.StatusClass; }
        }

        public int StatusCode
        {
            // Assigns straight onto the wrapped response object, since this wrapper keeps no
            // status field of its own.
            set { RawData.StatusCode = value; }
            get { return RawData.StatusCode; }
        }
        
        new public Microsoft.Rtc.Sip.Response RawData
        {
            get { return (Microsoft.Rtc.Sip.Response)base.RawData; }
        }   
    }
}
