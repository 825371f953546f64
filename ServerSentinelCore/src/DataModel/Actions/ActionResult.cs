/*
 * Represents the outcome of running an action as an immutable value: a result type, an optional
 * message and an optional exception. The constructor is private, so instances come only from the
 * static factories. Each factory picks the type and decides which of message and exception are
 * filled.
 */
namespace Cysaren.DataModel.Actions
{
    using System;
    using Cysaren.ServerSentinel.Core.Properties;

    public class ActionResult
    {
        private readonly Exception cException;
        private readonly string cMessage;
        private readonly ActionResultTypes cType;

        public Exception Exception
        {
            get
            {
                return this.cException;
            }
        }
        public string Message
        {
            get
            {
                return this.cMessage;
            }
        }
        public ActionResultTypes Type
        {
            get
            {
                return this.cType;
            }
        }

        /// <summary>
        /// The three fields are readonly and set only here, so a result never changes after it is
        /// created.
        /// </summary>
        private ActionResult(ActionResultTypes pType, string pMessage, Exception pException)
        {
            this.cType = pType;
            this.cMessage = pMessage;
            this.cException = pException;
        }

        public static ActionResult Aborted()
        {
            return new ActionResult(ActionResultTypes.Aborted, null, null);
        }

        public static ActionResult Aborted(string pMessage)
        {
            // A null or empty message is replaced with the resource text, so this overload never
            // yields a null Message; the parameterless Aborted() leaves Message null.
            if (string.IsNullOrEmpty(pMessage))
            {
                pMessage = Resources.ActionResult_Failed_NoErrorMessage;
            }

            return new ActionResult(ActionResultTypes.Aborted, pMessage, null);
        }

        public static ActionResult Failed(string pMessage)
        {
            if (string.IsNullOrEmpty(pMessage))
            {
                pMessage = Resources.ActionResult_Failed_NoErrorMessage;
            }
            
            return new ActionResult(ActionResultTypes.Failed, pMessage, null);
        }

        public static ActionResult Failed(string pMessage, Exception pException)
        {
            // The exception is mandatory here; null throws ArgumentNullException naming the
            // parameter.
            if (pException == null)
            {
                throw new ArgumentNullException("pException");
            }
            
            // Only a null message falls back to the exception's message; an empty string is kept
            // as given. Example: Failed(null, e) stores e.Message and e.
            return new ActionResult(ActionResultTypes.Failed, pMessage ?? pException.Message, pException);
        }

        public static ActionResult Failed(Exception pException)
        {
            // Passes null as the message, so Message becomes pException.Message, and a null
            // exception still throws.
            return ActionResult.Failed(null, pException);
        }

        public static ActionResult Inactive()
        {
            return new ActionResult(ActionResultTypes.Inactive, null, null);
        }

        public static ActionResult Successful()
        {
            return new ActionResult(ActionResultTypes.Successful, null, null);
        }
    }
}
