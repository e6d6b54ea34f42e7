/*
 * Service over LinkedMicroservice records adding a query for all info records; MicroserviceConfig
 * loads its list through it.
 */
using TelnoVex.R1Engine.Common.Repository;
using System.Collections.Generic;
using System.Threading.Tasks;
namespace TelnoVex.R1Engine.Common.Service
{
    public interface ILinkedMicroserviceService: IService<LinkedMicroservice>
    {
        Task<List<LinkedMicroservice>> FetchMicroservicesInfoAsync();

    }
}
