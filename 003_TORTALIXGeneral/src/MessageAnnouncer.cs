/*
 * Delivers messages to receivers registered under a list id, without keeping those receivers
 * alive. It stores only weak references and removes entries whose targets have been collected
 * whenever a list is walked. A list is dropped once it becomes empty. Delivery can be narrowed to
 * one address, and it skips the sender itself.
 */
using System;
using System.Collections.Generic;

namespace TORTALIX.General
{
    public static class MessageAnnouncer
    {
        private static Dictionary<string, List<Recipient>> _Lists = new Dictionary<string, List<Recipient>>(); // Key is ListId
        private static object _LockToken = new object();

        /// <summary>
        /// One registration. A receiver registered twice is stored twice and receives each message
        /// twice.
        /// </summary>
        private class Recipient
        {
            public WeakReference ReceiverRef;
            public string Address;
        }

        /// <summary>
        /// Matching receivers are gathered while the lock is held, but their handlers are called
        /// after it is released. Long-running handlers therefore do not block other threads, and
        /// changes to the registrations during delivery do not alter this send's set of receivers.
        /// </summary>
        public static void Send(string ListId, string Message, object Data, string ToAddress = null, object Sender = null, string FromAddress = null)
        {
            List<IMessageAnnouncerReceiver> Receivers;
            lock (_LockToken)
            {
                if (!_Lists.ContainsKey(ListId))
                    return;
                Receivers = GetReceivers(ListId, Sender, ToAddress);
            }
            foreach (IMessageAnnouncerReceiver Receiver in Receivers)
                Receiver.MessageAnnouncement(ListId, Message, Data, Sender, FromAddress);
        }

        /// <summary>
        /// The list for an id is created on its first registration. A null Address means the
        /// receiver has no address and will not match a send that names a non-empty ToAddress.
        /// </summary>
        public static void RegisterToReceive(string ListId, IMessageAnnouncerReceiver Receiver, string Address)
        {
            lock (_LockToken)
            {
                if (!_Lists.ContainsKey(ListId))
                {
                    List<Recipient> RecipientList = new List<Recipient>();
                    _Lists.Add(ListId, RecipientList);
                }
                _Lists[ListId].Add(new Recipient() { ReceiverRef = new WeakReference(Receiver), Address = Address });
            }
        }

        public static void RegisterToReceive(string ListId, IMessageAnnouncerReceiver Receiver)
        {
            RegisterToReceive(ListId, Receiver, null);
        }

        /// <summary>
        /// Walks the list by index, removing entries in place; after a removal the index is not
        /// advanced. An empty Address removes every registration of this receiver, while a
        /// non-empty one removes only the registrations with that exact address.
        /// </summary>
        public static void UnRegisterFromReceiving(string ListId, IMessageAnnouncerReceiver Receiver, string Address)
        {
            lock (_LockToken)
            {
                if (!_Lists.ContainsKey(ListId))
                    return;
                List<Recipient> RecipientList = _Lists[ListId];
                int Index = 0;
                while (Index < RecipientList.Count)
                {
                    IMessageAnnouncerReceiver Candidate = (IMessageAnnouncerReceiver)RecipientList[Index].ReceiverRef.Target;
                    // Entries whose target has been collected are also removed during this pass,
                    // so the list can shrink even if the receiver was never found.
                    if (Candidate == null)
                        RecipientList.RemoveAt(Index); // clean up stale objects
                    else
                    {
                        if (Candidate == Receiver)
                        {
                            if (string.IsNullOrEmpty(Address) || RecipientList[Index].Address == Address)
                            {
                                RecipientList.RemoveAt(Index);
                                continue;
                            }
                        }
                        ++Index;
                    }
                }
                // An empty list is dropped, so Send returns early for this id until someone
                // registers again.
                if (RecipientList.Count == 0)
                    _Lists.Remove(ListId);
            }
        }

        public static void UnRegisterFromReceiving(string ListId, IMessageAnnouncerReceiver Receiver)
        {
            UnRegisterFromReceiving(ListId, Receiver, null);
        }

        /// <summary>
        /// Called from Send, which already holds the lock; taking it again here succeeds because
        /// the same thread owns it.
        /// </summary>
        private static List<IMessageAnnouncerReceiver> GetReceivers(string ListId, object Sender, string Address)
        {
            lock (_LockToken)
            {
                List<Recipient> RecipientList = _Lists[ListId];
                List<IMessageAnnouncerReceiver> Receivers = new List<IMessageAnnouncerReceiver>();
                int Index = 0;
                while (Index < RecipientList.Count)
                {
                    IMessageAnnouncerReceiver Candidate = (IMessageAnnouncerReceiver)RecipientList[Index].ReceiverRef.Target;
                    if (Candidate == null)
                        RecipientList.RemoveAt(Index); // clean up stale objects
                    else
                    {
                        // With an empty address every live receiver qualifies. With an address,
                        // for example "grid1", only entries registered with "grid1" qualify.
                        if (string.IsNullOrEmpty(Address) || RecipientList[Index].Address == Address)
                        {
                            // Compares references, so a sender that is also registered on this
                            // list never receives its own message.
                            if (Sender == null || Candidate != Sender) // never send to same Sender
                                Receivers.Add(Candidate);
                        }
                        ++Index;
                    }
                }
                if (RecipientList.Count == 0) // clean up empty lists
                    _Lists.Remove(ListId);
                return Receivers;
            }
        }
    }
}
