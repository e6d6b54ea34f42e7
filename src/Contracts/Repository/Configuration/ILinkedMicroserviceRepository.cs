/*
 * Extends the generic LinkedMicroservice repository with a query for all microservice info
 * records.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TelnoVex.R1Engine.Common.Repository.Configuration
{
    public interface ILinkedMicroserviceRepository : IRepository<LinkedMicroservice>
    {
        Task<List<LinkedMicroservice>> FetchMicroservicesInfoAsync();
    }
}
