/*
 * Extends the generic LinkedDatabase repository with a query for the connection records of one
 * given microservice.
 */
using TelnoVex.R1Engine.Enums;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TelnoVex.R1Engine.Common.Repository.Configuration
{
    public interface ILinkedDatabaseRepository : IRepository<LinkedDatabase>
    {
        Task<List<LinkedDatabase>> FetchConnectionsAsync(MicroserviceEnum microservizio);
    }
}
