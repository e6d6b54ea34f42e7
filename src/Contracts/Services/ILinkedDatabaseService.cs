/*
 * Service over LinkedDatabase records adding a per-microservice connection query; ConnectionConfig
 * calls it to fill its company dictionary.
 */
using TelnoVex.R1Engine.Common.Repository;
using TelnoVex.R1Engine.Enums;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TelnoVex.R1Engine.Common.Service
{
    public interface ILinkedDatabaseService:IService<LinkedDatabase>
    {
        Task<List<LinkedDatabase>> FetchConnectionsAsync(MicroserviceEnum microservizio);
    }
}
