/*
 * A game-context model that treats the ticket list in its data as a queue: the front ticket can be
 * peeked by id or popped. HasTickets guards both, so each returns null when the list is missing or
 * empty.
 */
using System.Collections.Generic;

namespace Belsavel.OrderBoard
{
    public class OrderTicketList : Belsavel.Core.GameContextModel<OrderTicketListMessage, OrderTicketList>
    {
        public OrderTicketList() : base()
        {

        }

        /// <summary>
        /// A linear search that returns the first ticket with a matching id, or null. It expects
        /// the ticket list to exist.
        /// </summary>
        private SingleOrderTicketMessage LoadById(string id)
        {
            foreach (SingleOrderTicketMessage ticket in Data.tickets)
            {
                if (id == ticket.id)
                {
                    return ticket;
                }
            }
            return null;
        }

        /// <summary>
        /// Creates the list when it is missing and returns the same list object, so any change a
        /// caller makes alters the model's data.
        /// </summary>
        public List<SingleOrderTicketMessage> GetTickets()
        {
            if (Data.tickets == null)
            {
                Data.tickets = new List<SingleOrderTicketMessage>();
            }
            return Data.tickets;
        }

        public bool HasTickets()
        {
            return ((Data.tickets != null) && (Data.tickets.Count > 0));
        }

        public string PeekTopTicket()
        {
            if (!HasTickets())
            {
                return null;
            }

            return Data.tickets[0].id;
        }

        /// <summary>
        /// Removing index 0 shifts the other tickets down, so the next one becomes the new front.
        /// </summary>
        public SingleOrderTicketMessage PopTopTicket()
        {
            if (!HasTickets())
            {
                return null;
            }

            SingleOrderTicketMessage ticket = Data.tickets[0];
            Data.tickets.RemoveAt(0);
            return ticket;
        }

        public int MinTickets
        {
            get {
                return Data.minTickets;
            }
        }
    }
}
