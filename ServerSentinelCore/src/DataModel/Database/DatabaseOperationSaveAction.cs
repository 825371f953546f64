/*
 * Saves one action through NHibernate in its own transaction and, when asked, puts the saved
 * instance into the shared configured-objects registry. The dictionary keyed by Id is upserted,
 * while the Actions list only has an existing entry with the same Id replaced; an action that is
 * not already in the list is not appended. Each collection is locked on itself, one after the
 * other.
 */
using log4net;
using NHibernate;

namespace Cysaren.DataModel.Database
{
    public class DatabaseOperationSaveAction : DatabaseOperationSaveItem<ServerSentinel.Core.Actions.Action>
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof (DatabaseOperationSaveAction));
        /// <summary>
        /// Defaults to false, so the one-argument constructor leaves the registry untouched.
        /// </summary>
        private bool m_UpdateDictionary;

        public DatabaseOperationSaveAction(ServerSentinel.Core.Actions.Action pAction) : base(pAction)
        {
        }

        public DatabaseOperationSaveAction(ServerSentinel.Core.Actions.Action pAction, bool pUpdateDictionary): base(pAction)
        {
            m_UpdateDictionary = pUpdateDictionary;
        }

        public override State PerformOperation(ISession pSession)
        {
            logger.DebugFormat("Saving action '{0}' (Id: {1})", Item.Name, Item.Id);
            using (ITransaction lTransaction = pSession.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
            {
                pSession.SaveOrUpdate(Item);
                pSession.Transaction.Commit();
            }
            
            // Runs after the commit, so Item.Id holds any identifier that SaveOrUpdate assigned to
            // a new action.
            if (m_UpdateDictionary)
            {
                lock (ServerSentinel.Model.ConfiguredObjects.Instance.ActionsDictionary)
                {
                    if (ServerSentinel.Model.ConfiguredObjects.Instance.ActionsDictionary.ContainsKey(Item.Id))
                        ServerSentinel.Model.ConfiguredObjects.Instance.ActionsDictionary[Item.Id] = Item;
                    else
                        ServerSentinel.Model.ConfiguredObjects.Instance.ActionsDictionary.Add(Item.Id, Item);
                }

                lock (ServerSentinel.Model.ConfiguredObjects.Instance.Actions)
                {
                    // Linear scan that stops at the first entry whose Id matches.
                    for (int i = 0; i < ServerSentinel.Model.ConfiguredObjects.Instance.Actions.Count; i++)
                    {
                        if (ServerSentinel.Model.ConfiguredObjects.Instance.Actions[i].Id == Item.Id)
                        {
                            ServerSentinel.Model.ConfiguredObjects.Instance.Actions[i] = Item;
                            break;
                        }
                    }
                }
            }

            return State.Completed;
        }
    }
}
