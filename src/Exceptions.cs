/*
 * An exception whose message is a key into the localized strings. Message looks the key up, and
 * text that is found goes through GetTextForLocalization. Otherwise the key itself serves as a
 * format string for the exception arguments, or is returned raw when there are none. The
 * constructors only forward to the base class, and the last one supports serialization.
 */
using System;
using System.Runtime.Serialization;
using Codice.CM.Common;

namespace Codice.Client.Extension
{
    [Serializable]
    public class CmExtensionException : CmException
    {
        public override string Message
        {
            get
            {
                string sMessage = Codice.CM.Common.Localization.GetString(
                    this.KeyMessage);

                // An empty lookup result, not a null one, is what sends Message to the fallback
                // below.
                if (!"".Equals(sMessage))
                    return GetTextForLocalization(sMessage);

                object[] arMessageParams = GetExceptionArguments();

                if (arMessageParams != null)
                    return String.Format(base.KeyMessage, arMessageParams);

                return KeyMessage;
            }
        }

        public CmExtensionException(string messageId) : base(messageId) { }
        public CmExtensionException(string messageId, params Object[] param) :
            base(messageId, param) { }
        public CmExtensionException(Exception innerException, string messageId) :
            base(messageId, innerException) { }
        public CmExtensionException(Exception innerException, string messageId,
                                    params Object[] param) :
            base(messageId, innerException, param) { }
        public CmExtensionException(SerializationInfo info, StreamingContext context) :
						base(info, context) { }
    }
}
