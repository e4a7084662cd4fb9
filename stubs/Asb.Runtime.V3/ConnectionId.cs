// Stand-in for the data bus SDK: the id of a connection (session) to a service.
namespace ElleLixServices.ASBContract
{
    using System;

    public struct ConnectionId
    {
        public Guid Id { get; set; }
    }
}
