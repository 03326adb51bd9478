using Microsoft.Rtc.Sip;
namespace AlmeZo.Sip
{
    public class ResponseCollectionWrapperImpl : IResponseCollection
    {
        #region Private members
        private ResponseCollection m_Responses;
        #endregion Private members

        #region Constructors
        public ResponseCollectionWrapperImpl(ResponseCollection responses)
        {
            m_Responses = responses;
        }
        #endregion Constructors

        #region IResponseCollection members
        public int Count
        {
            get
            {
                return m_Responses.Count;
            }
        }

        public IResponse this[int index]
        {
            get
            {
                // Each indexer read builds a new wrapper, so reference equality between two reads
                // never holds.
                return new ResponseWrapperImpl(m_Responses[index]);
            }
        }

        public ResponseCollection RawData
        {
            get
            {
                return m_Responses;
            }
        }
        #endregion IResponseCollection members
    }

    //
    // Description:
    //  Minimal implementation of ITransaction interface
    //
	// Remarks:
    //  This class is NOT thread-safe
    //
    public class TransactionWrapperImpl : ITransaction
    {
        #region Private members
        private Transaction m_Transaction;
        #endregion Private members

        #region Constructors
        public TransactionWrapperImpl(Microsoft.Rtc.Sip.Transaction transaction)
        {
            m_Transaction = transaction;
        }
        #endregion Constructors

        #region ITransaction members
        public IRequest Request
        {
            get
            {
                // The request and response collections are wrapped again on every access rather
                // than cached.
                return new RequestWrapperImpl(m_Transaction.Request);
            }
        }

        public IResponseCollection Responses
        {
            get
            {
                return new ResponseCollectionWrapperImpl(m_Transaction.Responses);
            }
        }

        public Transaction RawData
        {
            get
            {
                return m_Transaction;
            }
        }
        #endregion ITransaction members
    }

    //
    // Description:
    //  Implementation of IClientTransaction interface
    //          Since C++ has stopped the support of implementing a Atributed COM sink for RCW, 
    //          we need to port the Responses part of implementation to C#.    
    //
	// Remarks:
    //  This class is NOT thread-safe
    //
    public class ClientTransactionWrapperImpl : TransactionWrapperImpl, IClientTransaction
    {
        #region Constructors
        public ClientTransactionWrapperImpl(ClientTransaction transaction) : base(transaction)
        { }
        #endregion Constructors

        #region IClientTransaction members
        new public ClientTransaction RawData
        {
            get
            {
                // This cast always succeeds, because the constructor accepts only a
                // ClientTransaction.
                return (ClientTransaction)base.RawData;
            }
        }

        #endregion IClientTransaction members
    }

    //
    // Description:
    //  Implementation of IServerTransaction interface
    //          Since C++ has stopped the support of implementing a Atributed COM sink for RCW, 
    //          we need to port the Responses part of implementation to C#.    
    //
	// Remarks:
    //  This class is NOT thread-safe
    //
    public class ServerTransactionWrapperImpl : TransactionWrapperImpl, IServerTransaction
    {
        #region Constructors
        public ServerTransactionWrapperImpl(ServerTransaction transaction) : base(transaction)
        { }
        #endregion Constructors

        #region IServerTransaction members
        new public ServerTransaction RawData
        {
            get
            {
                // This cast always succeeds, because the constructor accepts only a
                // ServerTransaction.
                return (ServerTransaction)base.RawData;
            }
        }
        #endregion IServerTransaction members
    }

    //
    // Description:
    //  wrapper implementation for SIP's ResponseReceivedEventArgs that could be used
    //          in other programming languages
    //
	// Remarks:
    //  This class is NOT thread-safe
    //
    public class ResponseReceivedEventArgsWrapperImpl : IResponseReceivedEventArgs
    {
        #region Private members
        private Microsoft.Rtc.Sip.ResponseReceivedEventArgs m_args;
        #endregion Private members

        #region Constructors
        public ResponseReceivedEventArgsWrapperImpl(ResponseReceivedEventArgs args)
        {
            m_args = args;
        }
        #endregion Constructors

        #region IResponseReceivedEventArgs members
        public IResponse Response
        {
            get
            {
                return new ResponseWrapperImpl(m_args.Response);
            }
        }

        public IClientTransaction ClientTransaction
        {
            get
            {
                // A new wrapper is built on every read; the wrapped argument object is the only
                // shared state.
                return new ClientTransactionWrapperImpl(m_args.ClientTransaction);
            }
        }
        #endregion IResponseReceivedEventArgs members
    }

    //
    // Description:
    //  wrapper implementation for SIP's RequestReceivedEventArgs that could be used
    //          in other programming languages
    //
	// Remarks:
    //  This class is NOT thread-safe
    //
    public class RequestReceivedEventArgsWrapperImpl : IRequestReceivedEventArgs
    {
        #region Private members
        private RequestReceivedEventArgs m_args;
        #endregion Private members

        #region Constructors
        public RequestReceivedEventArgsWrapperImpl(RequestReceivedEventArgs args)
        {
            m_args = args;
        }
        #endregion Constructors

        #region IRequestReceivedEventArgs members
        public IRequest Request
        {
            get
            {
                return new RequestWrapperImpl(m_args.Request);
            }
        }

        public IServerTransaction ServerTransaction
        {
            get
            {
                // Wraps the live server transaction, so responses sent through RawData go to the
                // real caller.
                return new ServerTransactionWrapperImpl(m_args.ServerTransaction);
            }
        }
        #endregion IRequestReceivedEventArgs members
    }
} // namespace AlmeZo.Sip
