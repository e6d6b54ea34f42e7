using TelnoVex.R1Engine.Common.Repository;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using TelnoVex.R1Engine.Common.Contracts.Requests;
using TelnoVex.R1Engine.Common.Contracts.Responses;
using TelnoVex.R1Engine.Common.Data;
using TelnoVex.R1Engine.Enums;

namespace TelnoVex.R1Engine.Common.Service
{
    public interface ILinkedDatabaseService : IService<LinkedDatabase>
    {
        Task<List<LinkedDatabase>> FetchConnectionsAsync(MicroserviceEnum microservizio);
    }
}
