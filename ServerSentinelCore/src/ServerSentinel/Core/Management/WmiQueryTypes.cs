// The query interfaces of the WMI session (WmiSession) and their small helpers.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Cysaren.ServerSentinel.Core.Management
{
    /// <summary>
    /// How <see cref="WmiSession.ObserveEventsAsync{T}"/> waits for events.
    /// </summary>
    public enum EventMode
    {
        SemiSynchronous,
        Asynchronous,
    }

    /// <summary>
    /// Marks a WMI wrapper class that has exactly one instance (its object path is "Class=@").
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class SingletonAttribute : Attribute
    {
    }

    /// <summary>
    /// An ASSOCIATORS OF query on a WMI object whose result classes are not known.
    /// </summary>
    public interface IAssociatorsOfQuery<TClass> where TClass : WmiWrapperBase
    {
        IAssociatorsOfQuery<TClass> ClassDefsOnly();

        GenericWmiWrapper FirstOrDefault();

        IList<GenericWmiWrapper> ToList();

        IAssociatorsOfQuery<TClass> WithAssocClass<TAssoc>();

        IAssociatorsOfQuery<TClass> WithRequiredAssocQualifier(string pQualifierName);

        IAssociatorsOfQuery<TClass> WithRequiredQualifier(string pQualifierName);

        IAssociatorsOfQuery<TClass, TResult> WithResultClass<TResult>() where TResult : WmiWrapperBase;

        IAssociatorsOfQuery<TClass> WithResultRole(string pRole);

        IAssociatorsOfQuery<TClass> WithRole(string pRole);
    }

    /// <summary>
    /// An ASSOCIATORS OF query on a WMI object whose results are of the class <typeparamref name="TResult"/>.
    /// </summary>
    public interface IAssociatorsOfQuery<TClass, TResult> where TClass : WmiWrapperBase where TResult : WmiWrapperBase
    {
        TResult FirstOrDefault();

        IList<TResult> ToList();

        IAssociatorsOfQuery<TClass, TResult> WithAssocClass<TAssoc>();

        IAssociatorsOfQuery<TClass, TResult> WithRequiredAssocQualifier(string pQualifierName);

        IAssociatorsOfQuery<TClass, TResult> WithRequiredQualifier(string pQualifierName);

        IAssociatorsOfQuery<TClass, TResult> WithResultRole(string pRole);

        IAssociatorsOfQuery<TClass, TResult> WithRole(string pRole);
    }

    /// <summary>
    /// A query that observes WMI events of the class <typeparamref name="TEvent"/>.
    /// </summary>
    public interface IEventQuery<TEvent> : IDisposable where TEvent : WmiWrapperEventBase
    {
        IEventQuery<TEvent> Within(int pSeconds);

        IEventQuery<TEvent> Where(Expression<Func<TEvent, bool>> pExpression);

        IEventQuery<TEvent> Where<TTarget>(Expression<Func<TEvent, object>> pTargetSelector, Expression<Func<TTarget, bool>> pExpression);

        void Start(Action<WmiWrapperBase> pOnEvent, Action<Exception> pOnError);

        void Stop();
    }
}
