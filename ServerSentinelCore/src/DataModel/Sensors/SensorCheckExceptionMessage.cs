/*
 * Turns a .NET exception, or a check result's message and exception, into a record that NHibernate
 * can store. The record keeps the message, the stack trace and a linked chain of inner exceptions.
 * Each constructor copies these values and wraps any inner exception in a new instance by
 * recursion, so the chain mirrors the original nesting. The property setters limit text to the
 * lengths declared in the mapping attributes. CleanUp walks the same chain to reset every
 * identifier, and the all-cascade on InnerException carries saves and deletes down the whole
 * chain.
 */
using System;
using System.ComponentModel;
using Cysaren.ExtensionMethods;
using Cysaren.Utils;
using NHibernate.Mapping.Attributes;
using Cysaren.DataModel.Management;
using Cysaren.ServerSentinel.Core.Properties;


namespace Cysaren.DataModel.Sensors
{
    /// <summary>
    /// Explicit polymorphism means a query against a base type or interface does not return this
    /// class unless the query names it directly.
    /// </summary>
    [Class(Polymorphism=PolymorphismType.Explicit)]
    public class SensorCheckExceptionMessage
    {
        #region Member fields
        
        private const string cPropertyMessage = "Message";
        private const string cPropertyStackTrace = "StackTrace";
        private const string cPropertyInnerException = "InnerException";

        /// <summary>
        /// -1 matches the UnsavedValue in the Id mapping, so NHibernate treats a new instance as
        /// not yet saved and lets the native generator assign the key.
        /// </summary>
        private long m_Id = -1;
        private string m_Message;
        private string m_StackTrace;
        private SensorCheckExceptionMessage m_InnerException;
        #endregion

        #region Construction
        // Nothing
        protected SensorCheckExceptionMessage()
        {
        }

        // Construct using an existing exception
        public SensorCheckExceptionMessage(Exception pException)
        {
            Message = pException.Message;
            StackTrace = pException.StackTrace;
            if (pException.InnerException != null)
            {
                // Recursion stops at the innermost exception, whose InnerException is null, so an
                // exception with two levels of nesting yields three linked records.
                m_InnerException = new SensorCheckExceptionMessage(pException.InnerException);
            }
        }

        // Construct using a simple string only
        public SensorCheckExceptionMessage(String pMessage)
        {
            Message = pMessage;
            StackTrace = null;
        }

        // Construct using a test result
        public SensorCheckExceptionMessage(CheckResult pResult)
        {
            Message = pResult.Message;
            if (pResult.Exception != null)
            {
                // Only the exception's stack trace is kept here, because Message comes from the
                // result, and the chain then starts at that exception's inner exception.
                StackTrace = pResult.Exception.StackTrace;
                if (pResult.Exception.InnerException != null)
                {
                    m_InnerException = new SensorCheckExceptionMessage(pResult.Exception.InnerException);
                }
            }
        }
        #endregion

        #region Public Properties
        // The sensor checker exception id
        [DisplayName("Id")]
        [Generator(1, Class = "native")]
        [Param(2, Name = "sequence", Content = "uid_sequence")]
        [Id(0, Name="Id", Column="Id", Length = 10, Type = "Int64", UnsavedValue = "-1")]
        [Browsable(false)]
        public virtual long Id
        {
            get {return m_Id;}
            set {m_Id = value;}
        }

        [LocalizedDescription(typeof(SensorCheckExceptionMessage), "Message_Description")]
        [LocalizedDisplayName(typeof(SensorCheckExceptionMessage), "Message")]
        [Property(Column = "MessageText", Length = 1024)]
        [ReadOnly(true)]
        [Category("CheckException")]
        public virtual string Message
        {
            get { return m_Message; }
            // The 1024 limit matches the Length declared on the MessageText column mapping.
            protected set { m_Message = value.Truncate(1024); }
        }

        [LocalizedDescription(typeof(SensorCheckExceptionMessage), "StackTrace_Description")]
        [LocalizedDisplayName(typeof(SensorCheckExceptionMessage), "StackTrace")]
        [Property(Length = 3999)]
        [ReadOnly(true)]
        [Category("CheckException")]
        public virtual string StackTrace
        {
            get { return m_StackTrace; }
            // The 3999 limit matches the Length in this property's mapping.
            protected set { m_StackTrace = value.Truncate(3999); }
        }

        /// <summary>
        /// Lazy proxy loading fetches the inner record only when this property is first read, which
        /// is why the members are virtual.
        /// </summary>
        [LocalizedDescription(typeof(SensorCheckExceptionMessage), "InnerException_Description")]
        [LocalizedDisplayName(typeof(SensorCheckExceptionMessage), "InnerException")]
        [ManyToOne(0, Name = "InnerException", ClassType = typeof(SensorCheckExceptionMessage),
                   Cascade = "all", Lazy = Laziness.Proxy)]
        [ReadOnly(true)]
        [TypeConverter(typeof(Cysaren.DataModel.Attributes.SensorCheckExceptionUIConverter))]
        [Category("CheckException")]
        public virtual SensorCheckExceptionMessage InnerException
        {
            get { return m_InnerException; }
            set { m_InnerException = value; }
        }
        #endregion

        #region Public Methods
        public override string ToString()
        {
            // A null message shows the shared resource text for null values instead.
            return Message ?? Resources.CommonNullValue;
        }
        #endregion

        public virtual void CleanUp()
        {
            // Putting the id back to the unsaved value -1 makes NHibernate treat the record as new
            // again, so a later save inserts a row instead of updating the old one.
            m_Id = -1;

            if (m_InnerException != null)
            {
                // Recursing resets each record down the chain, so a cascaded save treats every one
                // of them as new.
                m_InnerException.CleanUp();
            }
        }
    }
}
