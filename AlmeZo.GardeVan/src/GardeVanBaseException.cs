/*
 * Base exception that pairs a message and an optional inner exception with an ErrorCode. The code
 * starts as Success and changes only when a constructor or the public setter supplies one.
 */
using System;
using System.Resources;

namespace AlmeZo.GardeVan
{
    #region Custom Exceptions
    public class GardeVanBaseException : ApplicationException 
    {
        private ErrorCode m_errCode = ErrorCode.Success;

        public GardeVanBaseException(ErrorCode errCode)
        {  
            this.ErrorCode = errCode;               
        }

        public GardeVanBaseException(ErrorCode errCode, string errMsg)
            : base(errMsg) 
        {
            this.ErrorCode = errCode;
        }

        /// <summary>
        /// Sets no code, so ErrorCode reads Success for exceptions built this way.
        /// </summary>
        public GardeVanBaseException(string errMsg, Exception e) 
            : base(errMsg, e) { }

        /// <summary>
        /// Takes the message from e, so e must not be null; a null e throws NullReferenceException
        /// while the base arguments are evaluated.
        /// </summary>
        public GardeVanBaseException(ErrorCode errCode, Exception e)
            : base(e.Message, e)
        {
            this.ErrorCode = errCode;
        }

        
        public GardeVanBaseException(ErrorCode errCode, string errMsg, Exception e)
            : base(errMsg, e)
        {
            this.ErrorCode = errCode;
        }
        

        public ErrorCode ErrorCode
        {
            get
            {
                return this.m_errCode;
            }
            set
            {
                m_errCode = value;
            }
        }
    }     
    #endregion
}
