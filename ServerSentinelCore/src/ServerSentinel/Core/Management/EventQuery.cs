/*
 * Collects WQL conditions for one WMI event class through chained calls, then starts an
 * observation through the session. Conditions added by Where stay in the list across Start calls.
 * Start cancels any running observation before beginning a new one, and Stop and Dispose end it by
 * cancelling its token.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Management;
using System.Threading;
using Cysaren.ExtensionMethods;

namespace Cysaren.ServerSentinel.Core.Management
{
    /// <summary>
    /// Observes the WMI events of the class <typeparamref name="TEvent"/> that match its conditions (<see cref="WmiSession.ObserveEvents{TEvent}"/>).
    /// </summary>
    public class EventQuery<TEvent> : BaseQueryCreator, IEventQuery<TEvent> where TEvent : WmiWrapperEventBase
    {
        private readonly WmiSession m_Session;

        private readonly List<string> m_Conditions = new List<string>();

        /// <summary>
        /// Polling interval in seconds for the WITHIN clause; it stays 1 when Within is never
        /// called.
        /// </summary>
        private int m_WithinSeconds = 1;

        private CancellationTokenSource m_Cancellation;

        internal EventQuery(WmiSession pSession)
        {
            m_Session = pSession;
        }

        public IEventQuery<TEvent> Within(int pSeconds)
        {
            m_WithinSeconds = pSeconds;
            return this;
        }

        public IEventQuery<TEvent> Where(Expression<Func<TEvent, bool>> pExpression)
        {
            m_Conditions.Add(ProcessExpression(pExpression.Body));
            return this;
        }

        public IEventQuery<TEvent> Where<TTarget>(Expression<Func<TEvent, object>> pTargetSelector, Expression<Func<TTarget, bool>> pExpression)
        {
            // The selector's property name plus a dot prefixes each property, so a selector for
            // TargetInstance turns Name into TargetInstance.Name.
            m_Conditions.Add(ProcessExpression(pExpression.Body, pTargetSelector.Body.FindPropertyName() + "."));
            return this;
        }

        public void Start(Action<WmiWrapperBase> pOnEvent, Action<Exception> pOnError)
        {
            Stop();
            m_Cancellation = new CancellationTokenSource();
            // The event class is the type's short Name and all conditions are joined with AND;
            // with none, the condition text is empty.
            var query = new WqlEventQuery(typeof(TEvent).Name, TimeSpan.FromSeconds(m_WithinSeconds), string.Join(" AND ", m_Conditions));
            m_Session.ObserveEventsAsync<TEvent>(query, pOnEvent, pOnError, m_Cancellation.Token);
        }

        public void Stop()
        {
            if (m_Cancellation != null)
            {
                // Clearing the field after cancelling makes a second Stop, or Dispose after Stop,
                // do nothing.
                m_Cancellation.Cancel();
                m_Cancellation = null;
            }
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
